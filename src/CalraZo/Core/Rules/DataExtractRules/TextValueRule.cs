/*
 * Text sheet-reading rule. On top of the inherited sheet, column, row, keyword and accumulation
 * settings, it stores a pair of strings: the text to replace in the read result and what replaces
 * it. Both are empty by default. The CommunityToolkit generator turns the two fields into
 * ReplaceOrgStr and ReplaceTargetStr properties that carry the property: attributes.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using CommunityToolkit.Mvvm.ComponentModel;
using ExpandableConverters;
using Newtonsoft.Json;
using CalraZo.Base.Attributes;

namespace CalraZo.Core.Rules.DataExtractRules;

/// <summary>
/// 文本取值字段类。
/// </summary>
[TypeConverter(typeof(ParamExpandableConverter))]
[JsonObject]
[DisplayName("文本取值字段(&T)")]
public partial class TextValueRule : SheetReadValueRule
{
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
        // Uses the same "[文本取值: …]" label as TableTextValueRule, so in text form the two rule
        // kinds look alike.
        return string.Format("[文本取值: {0}]", FieldName);
    }
}
