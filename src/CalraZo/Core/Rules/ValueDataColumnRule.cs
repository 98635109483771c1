using CommunityToolkit.Mvvm.ComponentModel;
using ExpandableConverters;
using Newtonsoft.Json;
using CalraZo.Base.Attributes;
using CalraZo.Core.RuleInterface;
using System.ComponentModel;

namespace CalraZo.Core.Rules;

/// <summary>
/// 按段数据列
/// </summary>
[TypeConverter(typeof(ParamExpandableConverter))]
[JsonObject]
public partial class ValueDataColumnRule : OutputColumnBaseRule, IValueDataRule
{
    /// <summary>
    /// 小数点精度
    /// </summary>
    [ObservableProperty]
    [property: PropertyOrder(2)]
    [property: Category("输出参数")]
    [property: DisplayName("小数点精度")]
    [property: Description("设置字段的小数点精度，默认为2位小数。")]
    [property: DefaultValue(2)]
    [property: Browsable(true)]
    [property: JsonProperty(PropertyName = "Precision")]
    int precision;
}
