using CommunityToolkit.Mvvm.ComponentModel;
using ExpandableConverters;
using Newtonsoft.Json;
using CalraZo.Base;
using CalraZo.Base.Attributes;
using System.ComponentModel;

namespace CalraZo.Core.Rules.ContentReadRules;
/// <summary>
/// 文本范围读取规则
/// </summary>
[TypeConverter(typeof(ParamExpandableConverter))]
[DisplayName("定位范围读取规则(&L)")]
[JsonObject]
[RuleProvider(typeof(TextRangeReadRules.TextRangeReadProvider))]
public partial class TextRangReadRule: ContentReadRule
{
    /// <inheritdoc />
    [DisplayName("子规则集合")]
    [PropertyOrder(5)]
    [Category("匹配条件")]
    [Browsable(true)]
    [Description("在使用当前规则匹配成功后，可将内容进一步使用子规则进行更精确的分析提取。")]
    [Editor("CalraZo.Editor.ChildrenReadRuleCollectionEditor, CalraZo.Editor, PublicKeyToken=741841825403d492", "System.Drawing.Design.UITypeEditor, System.Drawing, PublicKeyToken=b03f5f7f11d50a3a")]
    [JsonConverter(typeof(CollectionJsonConvert<List<ContentReadRule>>))]
    public List<ContentReadRule> ChildrenRules { get; set; } = [];


    /// <inheritdoc/>
    [property: PropertyOrder(3)]
    [ObservableProperty]
    [property: Category("匹配条件")]
    [property: DefaultValue(default(int))]
    [property: Browsable(true)]
    [property: Description("表示截取文本的开始位置。")]
    [property: DisplayName("截取文本开始位置")]
    [property: JsonProperty(PropertyName = nameof(StartLocation))]
    private int _startLocation;

    /// <inheritdoc/>
    [property: PropertyOrder(4)]
    [ObservableProperty]
    [property: Category("匹配条件")]
    [property: Browsable(true)]
    [property: DefaultValue(default(int))]
    [property: Description("表示截取文本的长度，少于1则从开始位置一直截至文本结束。")]
    [property: DisplayName("截取文本长度")]
    [property: JsonProperty(PropertyName = nameof(CutLength))]
    private int _cutLength;
    /// <summary>
    /// Initializes a new instance of the <see cref="TextRangReadRule"/> class.
    /// 初始化<see cref="TextRangReadRule"/>类的新实例。
    /// </summary>
    public TextRangReadRule(string name, MatchRuleLogic logic) : base(name, logic)
    {
    }
    /// <inheritdoc />
    public TextRangReadRule() : base()
    {
    }
}
