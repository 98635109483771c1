using CommunityToolkit.Mvvm.ComponentModel;
using ExpandableConverters;
using Newtonsoft.Json;
using CalraZo.Base;
using CalraZo.Base.Attributes;
using System.ComponentModel;

namespace CalraZo.Core.Rules.ContentReadRules;
/// <summary>
/// 搜索替换规则。
/// </summary>
[JsonObject]
[DisplayName("文本替换规则(&R)")]
[TypeConverter(typeof(ParamExpandableConverter))]
public partial class ValueReplaceReadRule: ContentReadRule
{
    /// <inheritdoc />
    public ValueReplaceReadRule(string name, MatchRuleLogic logic) : base(name, logic)
    {
    }

    /// <inheritdoc />
    public ValueReplaceReadRule() : base()
    {
    }


    /// <inheritdoc/>
    [ObservableProperty]
    [property: DefaultValue("")]
    [property: Category("输出参数")]
    [property: JsonProperty(PropertyName = nameof(OrgText))]
    [property: DisplayName("查找内容")]
    [property: Browsable(true)]
    [property: PropertyOrder(3)]
    [property: Description("输出结果中需要替换的文本。")]
    private string? _orgText = "";


    /// <inheritdoc/>
    [ObservableProperty]
    [property: DefaultValue("")]
    [property: Category("输出参数")]
    [property: JsonProperty(PropertyName = nameof(TargeText))]
    [property: DisplayName("替换为")]
    [property: Browsable(true)]
    [property: PropertyOrder(4)]
    [property: Description("输出结果中需要替换的结果文本。")]
    private string? _targeText = "";
}
