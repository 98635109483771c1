/*
 * Defines a range-read rule whose start/end modes and texts, and whether to keep the start and end
 * text, are edited in a property grid and saved through Json.NET. The CommunityToolkit generator
 * turns each annotated field into an observable property. GetRegexText turns these settings into a
 * regex string and also stores it in StartText. StartText is not serialized, so it only holds a
 * value after GetRegexText has run.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using ExpandableConverters;
using Newtonsoft.Json;
using ParamConverters;
using CalraZo.Base;
using CalraZo.Base.Attributes;
using System.ComponentModel;

namespace CalraZo.Core.Rules.ContentReadRules;
/// <summary>
/// 文本范围读取规则
/// </summary>
[TypeConverter(typeof(ParamExpandableConverter))]
[DisplayName("文本范围读取规则(&R)")]
[JsonObject]
[RuleProvider(typeof(RangeReadRules.RangeReadProvider))]
public partial class RangReadRule: RegexReadBaseRule
{
    /// <inheritdoc/>
    [property: PropertyOrder(1)]
    [ObservableProperty]
    [property: Category("匹配条件")]
    [property: DefaultValue(MatchContentMode.Custom)]
    [property: Description("表示截取匹配的开始内容类型，本属性只有当开始容类型设置自定义才有效,如：数字、字母或自定义文本内容。")]
    [property: DisplayName("开始内容类型")]
    [property: Browsable(true)]
    [property: JsonProperty(PropertyName = nameof(StartMode))]
    private MatchContentMode _startMode = MatchContentMode.Custom;

    /// <inheritdoc/>
    [property: PropertyOrder(2)]
    [ObservableProperty]
    [property: DisplayName("匹配开始文本")]
    [property: Browsable(true)]
    [property: JsonProperty(PropertyName = nameof(StartValue))]
    [property: Description("表示截取匹配的开始文本，如果设置为空，则从文本的起始处开始截取。")]
    [property: Category("匹配条件")]
    private string? _startValue;

    /// <inheritdoc/>
    [property: PropertyOrder(3)]
    [ObservableProperty]
    [property: Category("匹配条件")]
    [property: DefaultValue(MatchContentMode.Custom)]
    [property: DisplayName("结束内容类型")]
    [property: Browsable(true)]
    [property: Description("表示截取匹配的结束内容类型，如：数字、字母或自定义文本内容。")]
    [property: JsonProperty(PropertyName = nameof(EndMode))]
    private MatchContentMode _endMode = MatchContentMode.Custom;

    /// <inheritdoc/>
    [property: PropertyOrder(4)]
    [ObservableProperty]
    [property: DisplayName("匹配结束文本")]
    [property: Browsable(true)]
    [property: JsonProperty(PropertyName = nameof(EndValue))]
    [property: Description("表示截取匹配的结束文本，本属性只有当结束内容类型设置自定义才有效,如果设置为空，则截取至文本末尾。")]
    [property: Category("匹配条件")]
    private string? _endValue;

    /// <inheritdoc/>
    [property: PropertyOrder(5)]
    [ObservableProperty]
    [property: DisplayName("保留匹配开始文字")]
    [property: Browsable(true)]
    [property: DefaultValue(true)]
    [property: TypeConverter(typeof(CoverOutputConverter))]
    [property: JsonProperty(PropertyName = nameof(KeepMatchStartText))]
    [property: Description("匹配的结果是否保留开始内容文字。")]
    [property: Category("输出参数")]
    private bool _keepMatchStartText = true;


    /// <inheritdoc/>
    [property: PropertyOrder(5)]
    [ObservableProperty]
    [property: DisplayName("保留匹配开始文字")]
    [property: Browsable(true)]
    [property: DefaultValue(true)]
    [property: TypeConverter(typeof(CoverOutputConverter))]
    [property: JsonProperty(PropertyName = nameof(KeepMatchEndText))]
    [property: Description("匹配的结果是否保留开始内容文字。")]
    [property: Category("输出参数")]
    private bool _keepMatchEndText = true;

    /// <inheritdoc />
    [Browsable(true)]
    [Editor("CalraZo.Editor.ChildrenReadRuleCollectionEditor, CalraZo.Editor, PublicKeyToken=741841825403d492", "System.Drawing.Design.UITypeEditor, System.Drawing, PublicKeyToken=b03f5f7f11d50a3a")]
    [JsonConverter(typeof(CollectionJsonConvert<List<ContentReadRule>>))]
    [JsonProperty(IsReference = true)]
    public override List<ContentReadRule> ChildrenRules { get; set; } = [];

    /// <inheritdoc />
    /// <summary>
    /// 最近一次生成的规则表达式。
    /// </summary>
    [Browsable(false)]
    [JsonIgnore]
    public string StartText { get; private set; }

    /// <summary>
    /// 匹配时区分大小写。
    /// </summary>
    [Browsable(false)]
    [JsonIgnore]
    public bool MatchCase { get; set; }

    /// <summary>
    /// Rebuilds the pattern from the current settings on every call, and only StartMode picks the
    /// branch.
    /// </summary>
    public override string GetRegexText()
    {
        switch (this.StartMode)
        {
            // The Digital and Char branches return a fixed pattern and ignore StartValue,
            // EndValue, EndMode, MatchCase and both keep flags.
            case MatchContentMode.Digital:
                // Matches each run of digits, e.g. "ab12cd345" gives "12" and "345".
                this.StartText = @"\d+";
                break;
            case MatchContentMode.Char:
                // Matches each run of non-digit characters, e.g. "ab12cd" gives "ab" and "cd".
                this.StartText = @"\D+";
                break;
            // Custom and any other mode pass every setting, including EndMode and MatchCase, to
            // RangeRegex. This is the only branch where the end settings and case sensitivity
            // shape the pattern.
            default:
                this.StartText = RangeRegex.FindRangRegexString(this.StartValue, this.EndValue, this.KeepMatchStartText, this.KeepMatchEndText, this.EndMode, this.MatchCase);
                break;
        }
        // The same string stays in StartText, so callers can read the last pattern without
        // building it again.
        return StartText;
    }
}
