/*
 * Per-item numeric rule that MultiValueDataRule keeps in its Values list: it keeps
 * DigitValueRule's sheet, precision and factor settings, hides FieldName and HAlignment from the
 * property grid while still serializing them, and always reports a Number column type that JSON
 * skips.
 */
using System.ComponentModel;
using ExpandableConverters;
using Newtonsoft.Json;
using CalraZo.Base;

namespace CalraZo.Core.Rules.DataExtractRules;

/// <summary>
/// 数值取值扩展类，用于复杂多值类型字段的解析。
/// </summary>
[TypeConverter(typeof(ParamExpandableConverter))]
[JsonObject]
[DisplayName("数值取值字段")]
[CalraZo.Base.Attributes.RuleProvider(typeof(DataExtractProviders.DigitValueProvider))]
public class DigitValueExtRule : DigitValueRule
{
    /// <summary>
    /// 重新定义字段名称，因为名称取决于父类，毕竟只是为了方法UI编辑所以隐藏做修改。
    /// </summary>
    [Browsable(false)]    
    [JsonProperty(IsReference = true)]
    public override string FieldName { get; set; }    

    /// <summary>
    /// 数值取值因子配置不使用单元格居中支持。
    /// </summary>
    [Browsable(false)]   
    [JsonProperty(IsReference = true)]
    public override HAlignment HAlignment { get; set; }

    /// <summary>
    /// 输出规则内容。
    /// </summary>
    [Browsable(false)]
    [JsonIgnore]
    public virtual ColumnFieldType Type => ColumnFieldType.Number;

    /// <summary>
    /// Gives the same label as DigitValueRule, e.g. FieldName "金额" gives "[数值取值: 金额]".
    /// </summary>
    public override string ToString()
    {
        return string.Format("[数值取值: {0}]", FieldName);
    }
}
