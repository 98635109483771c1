/*
 * Defines the settings for two sheet operations, and both write their results to the output folder
 * that the base class holds. The first setting splits worksheets and has a flag for keeping cell
 * formulas. The second setting does simple replacement: it holds a list of rules, an optional text
 * describing when they apply, and a worksheet index, where the attribute text says -1 means all
 * sheets. The ObservableProperty attribute creates the public KeepFormulas and SheetIndex
 * properties from the private fields. Neither GetDescription override adds the base class's folder
 * text.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using ExpandableConverters;
using Newtonsoft.Json;
using ParamConverters;
using CalraZo.Base;
using CalraZo.Base.Attributes;
using CalraZo.Core.ParamInterface;
using CalraZo.Core.Rules;
using CalraZo.Core.Rules.ContentReplaceRules;
using System.ComponentModel;

namespace CalraZo.Core.Params;

/// <summary>
/// 工作表拆分开参数
/// </summary>
[JsonObject]
[TypeConverter(typeof(ParamExpandableConverter))]
public partial class ContentSheetSplitParam : MultiFileOutputQueryParam
{
    /// <summary>
    /// <see cref="OutputParam.GetDescription"/>
    /// </summary>
    public override string GetDescription()
    {
        // The bool is formatted with its normal text, so the result is, for example, "保留公式:True".
        return $"保留公式:{KeepFormulas}";
    }

    /// <summary>
    /// 是否保留原sheet单元格的公式
    /// </summary>
    [property: JsonProperty("KeepFormulas")]
    [property: Category("输出参数")]
    [property: DisplayName("是否保留公式")]
    [property: Description("结果是否保留单元格的公式。")]
    [property: PropertyOrder(2)]
    [property: DefaultValue(false)]
    [property: TypeConverter(typeof(CoverOutputConverter))]
    [property: Browsable(true)]
    [ObservableProperty]
    private bool _keepFormulas = true;
}

/// <summary>
/// 简单替换参数
/// </summary>
[TypeConverter(typeof(ParamExpandableConverter))]
public partial class ContentSimpleReplaceRule : MultiFileOutputQueryParam
{
    /// <summary>
    /// 替换的生效条件说明。
    /// </summary>
    [Browsable(false)]
    [JsonIgnore]
    public string EnableText { get; set; }

    /// <summary>
    /// 替换规则。
    /// </summary>
    [Category("操作参数")]
    [DisplayName("替换规则")]
    [Description("根据设置的条件、替换单元格内容的规则。")]
    [Editor("CalraZo.Editor.SimpleReplaceRuleCollectionEditor, CalraZo.Editor, PublicKeyToken=741841825403d492", "System.Drawing.Design.UITypeEditor, System.Drawing, PublicKeyToken=b03f5f7f11d50a3a")]
    [JsonConverter(typeof(CollectionJsonConvert<List<ReplaceRule>>))]
    [PropertyOrder(3)]
    [Browsable(true)]
    public List<ReplaceRule> TextReplaceRules
    {
        // Starts empty, so the description below can be built before any rule is added.
        get;
        set;
    } = [];

    /// <summary>
    /// <see cref="IParam.GetDescription"/>
    /// </summary>
    public override string GetDescription()
    {
        // A null or empty condition text leaves out the "生效条件" part. Any other text comes first in
        // the result, followed by a semicolon.
        if (string.IsNullOrEmpty(EnableText))
        {
            // Offset is printed as it is, with no +1. For example, rules with Offset 2 and
            // description "X" and Offset 0 and "Y" give "替换规则:第2列X,第0列Y". An empty rule list gives
            // just "替换规则:".
            return $"替换规则:{string.Join(",", TextReplaceRules.Select(c => "第" + c.Offset + "列" + c.Description))}";
        }
        else
        {
            // This uses the same rule text as the branch above, with the condition placed in
            // front. For example, EnableText "A>0" with one rule at Offset 1 and description "Z"
            // gives "生效条件:A>0;替换规则:第1列Z".
            return $"生效条件:{EnableText};替换规则:{string.Join(",", TextReplaceRules.Select(c => "第" + c.Offset + "列" + c.Description))}";
        }
    }

    /// <summary>
    /// This override does not call the base check, so a blank output folder is not reported for
    /// this setting.
    /// </summary>
    public override bool CheckParam(Action<string> errorAction)
    {
        return true;
    }

    /// <summary>
    /// 工作表位置
    /// </summary>
    [property: JsonProperty("SheetIndex")]
    [property: Category("操作参数")]
    [property: DisplayName("工作表位置")]
    [property: DefaultValue(-1)] //-1为全部工作表
    [property: Description("设置需要替换的Excel工作表位置，注意：位置从0开始计数，-1为所有工作表进行替换操作。")]
    [property: PropertyOrder(2)]
    [property: Browsable(true)]
    [ObservableProperty]
    private int _sheetIndex;
}
