/*
 * Text rule for table reading, built on TableReadValueRule rather than on the sheet-based
 * SheetReadValueRule. It holds four cleanup settings for the read result: two flags for removing
 * spaces and line breaks, both set to true by their field initializers, and an original/target
 * string pair for text replacement. Each [ObservableProperty] field becomes a generated public
 * property. The property: attributes put these properties under the 取值参数 category of the property
 * grid and fix their JSON names with nameof. The replacement pair carries the same names as in
 * TextValueRule.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using CommunityToolkit.Mvvm.ComponentModel;
using ExpandableConverters;
using Newtonsoft.Json;
using ParamConverters;
using CalraZo.Base.Attributes;
using CalraZo.Core.Rules.DataExtractRules;

namespace CalraZo.Core.Rules.DocDataExtractRules;

/// <summary>
/// 文本取值字段类。
/// </summary>
[TypeConverter(typeof(ParamExpandableConverter))]
[JsonObject]
[DisplayName("文本取值字段(&T)")]
public partial class TableTextValueRule : TableReadValueRule
{
    /// <summary>
    /// 移除结果数据中的空格符号。
    /// </summary>
    [property: PropertyOrder(6)]
    [property: Category("取值参数")]
    [property: DisplayName("移除空格")]
    [property: Browsable(true)]
    [property: TypeConverter(typeof(CoverOutputConverter))]
    [property: DefaultValue(false)]
    [property: Description("移除结果数据中的空格符号。")]
    [property: JsonProperty(PropertyName = nameof(RemoveBlankSpace))]
    [ObservableProperty]
    private bool removeBlankSpace = true;

    /// <summary>
    /// 移除结果数据中的换行符号。
    /// </summary>
    [property: PropertyOrder(6)]
    [property: Category("取值参数")]
    [property: DisplayName("移除换行符")]
    [property: Browsable(true)]
    [property: TypeConverter(typeof(CoverOutputConverter))]
    [property: DefaultValue(false)]
    [property: Description("移除结果数据中的换行符号。")]
    [property: JsonProperty(PropertyName = nameof(RemoveLine))]
    [ObservableProperty]
    private bool removeLine = true;

    /// <summary>
    /// 读取的结果数据中需要替换的原始文本。
    /// </summary>
    [property: PropertyOrder(6)]
    [property: Category("取值参数")]
    [property: DisplayName("替换的原始文本")]
    [property: Browsable(true)]
    [property: DefaultValue("")]
    [property: Description("读取的结果数据中需要替换的原始文本。")]
    [property: JsonProperty(PropertyName = nameof(ReplaceOrgStr))]
    [ObservableProperty]
    private string replaceOrgStr = string.Empty;

    /// <summary>
    /// 读取的结果数据中需要替换的目标文本。
    /// </summary>
    [property: PropertyOrder(7)]
    [property: Category("取值参数")]
    [property: DisplayName("替换的目标文本")]
    [property: Browsable(true)]
    [property: DefaultValue("")]
    [property: Description("读取的结果数据中需要替换的目标文本。")]
    [property: JsonProperty(PropertyName = nameof(ReplaceTargetStr))]
    [ObservableProperty]
    private string replaceTargetStr = string.Empty;

    /// <summary>
    /// 输出规则内容。
    /// </summary>
    public override string ToString()
    {
        // FieldName "项目名称" gives "[文本取值: 项目名称]", the same text a TextValueRule with that name
        // gives, so ToString alone does not tell table rules from sheet rules.
        return string.Format("[文本取值: {0}]", FieldName);
    }
}
