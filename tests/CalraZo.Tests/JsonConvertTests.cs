using CalraZo.Core.Params;
using CalraZo.Core.Rules.DataExtractRules;
using Newtonsoft.Json;
using Xunit;

namespace CalraZo.Tests;

public class JsonConvertTests
{
    [Fact]
    public void RuleListKeepsEachRulesConcreteTypeThroughJson()
    {
        var param = new DataExtractParam { ValueReadDataRules = [new TextValueRule { FieldName = "名称" }, new DigitValueRule { FieldName = "金额" }] };

        // The round trip must restore each concrete rule type, not the base rule type.
        var copy = JsonConvert.DeserializeObject<DataExtractParam>(JsonConvert.SerializeObject(param));

        Assert.Collection(copy.ValueReadDataRules,
            r => Assert.Equal(("名称", typeof(TextValueRule)), (r.FieldName, r.GetType())),
            r => Assert.Equal(("金额", typeof(DigitValueRule)), (r.FieldName, r.GetType())));
    }
}
