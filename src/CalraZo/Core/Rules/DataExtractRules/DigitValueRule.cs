/*
 * Numeric sheet-reading rule that also implements IValueDataRule. To the sheet, column, row and
 * keyword settings it inherits, it adds a decimal precision (2 by default) and a unit-conversion
 * factor (1.0 by default). The CommunityToolkit generator turns the two [ObservableProperty]
 * fields into public Precision and Factor properties. The property: attributes land on those
 * properties, which places them in the property grid and fixes their JSON names.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using CommunityToolkit.Mvvm.ComponentModel;
using ExpandableConverters;
using Newtonsoft.Json;
using CalraZo.Base;
using CalraZo.Base.Attributes;
using CalraZo.Core.RuleInterface;

namespace CalraZo.Core.Rules.DataExtractRules;

/// <summary>
/// 数字取值字段类。
/// </summary>
[TypeConverter(typeof(ParamExpandableConverter))]
[JsonObject]
[DisplayName("数值取值字段(&D)")]
public partial class DigitValueRule : SheetReadValueRule, IValueDataRule
{
    /// <summary>
    /// 设置字段的小数点精度，默认为2位小数。
    /// </summary>
    [property: PropertyOrder(2)]
    [property: Category("输出参数")]
    [property: DisplayName("小数点精度")]
    [property: Browsable(true)]
    [property: DefaultValue(2)]
    [property: Description("设置字段的小数点精度，默认为2位小数。")]
    [property: JsonProperty(PropertyName = nameof(Precision))]
    [ObservableProperty]
    private int precision = 2;

    /// <summary>
    /// 用于读取数据的单位转换，例如：万元转元可以设置为10000。
    /// </summary>
    [property: PropertyOrder(7)]
    [property: Category("取值参数")]    
    [property: DisplayName("取值因子")]
    [property: Browsable(true)]
    [property: DefaultValue(1)]
    [property: Description("用于读取数据的单位转换，例如：万元转元可以设置为10000。")]
    [property: JsonProperty(PropertyName = nameof(Factor))]
    [ObservableProperty]
    private double factor = 1.0;

    /// <summary>
    /// 输出规则内容。
    /// </summary>
    public override string ToString()
    {
        // A null FieldName shows as an empty slot, "[数值取值: ]", because string.Format prints null
        // arguments as empty text.
        return string.Format("[数值取值: {0}]", FieldName);
    }
}
