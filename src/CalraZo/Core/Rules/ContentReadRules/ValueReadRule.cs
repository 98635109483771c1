using CommunityToolkit.Mvvm.ComponentModel;
using ExpandableConverters;
using Newtonsoft.Json;
using CalraZo.Base.Attributes;
using System.ComponentModel;

namespace CalraZo.Core.Rules.ContentReadRules;
/// <summary>
/// 关键字规则。
/// </summary>
/// <seealso cref="MatchRule" />
[TypeConverter(typeof(ParamExpandableConverter))]
[DisplayName("单文本匹配读取规则(&S)")]
[JsonObject]
public partial class ValueReadRule: ContentReadRule
{

    /// <inheritdoc />
    public ValueReadRule(string name, MatchRuleLogic logic) : base(name, logic)
    {
    }

    /// <inheritdoc />
    public ValueReadRule() : base()
    {
    }


    /// <inheritdoc/>
    [ObservableProperty]
    [property: DefaultValue("*")]
    [property: Category("匹配条件")]
    [property: JsonProperty(PropertyName = nameof(Value))]
    [property: DisplayName("待匹配文本")]
    [property: Browsable(true)]
    [property: PropertyOrder(2)]
    [property: Description("用于搜索匹配的文本，‘*’及空代表取该列的所有值，其余内容根据搜索结果取值。")]
    private string? _value = "*";
}
