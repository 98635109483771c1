/*
 * Output column configured by a list of DigitValueExtRule items, each with its own sheet location,
 * precision and factor. The list starts empty, is edited through a separate collection editor and
 * is written to JSON by CollectionJsonConvert.
 */
using System.ComponentModel;
using ExpandableConverters;
using Newtonsoft.Json;
using CalraZo.Base;
using CalraZo.Base.Attributes;

namespace CalraZo.Core.Rules.DataExtractRules;

/// <summary>
/// 多值累加数据配置类。
/// </summary>
[TypeConverter(typeof(ParamExpandableConverter))]
[JsonObject]
[DisplayName("多值累加取数字段(&M)")]
public partial class MultiValueDataRule : ValueDataColumnRule
{
    /// <summary>
    /// 数值配置规则。
    /// </summary>
    [PropertyOrder(3)]
    [Category("取值规则")]
    [DisplayName("取值规则")]
    [Browsable(true)]
    [Description("为当前字段配置取值规则。")]
    [Editor("CalraZo.Editor.DigitValueExtRuleCollectionEditor, CalraZo.Editor, PublicKeyToken=741841825403d492", "System.Drawing.Design.UITypeEditor, System.Drawing, PublicKeyToken=b03f5f7f11d50a3a")]
    [JsonConverter(typeof(CollectionJsonConvert<List<DigitValueExtRule>>))]
    public List<DigitValueExtRule>? Values { get; set; } = [];

    /// <summary>
    /// 输出规则内容。
    /// </summary>
    public override string ToString()
    {
        // Shows only FieldName, not the Values count, e.g. "[多值累加: 合计]".
        return string.Format("[多值累加: {0}]", FieldName);
    }
}
