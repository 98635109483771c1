using ExpandableConverters;
using Newtonsoft.Json;
using CalraZo.Base.Attributes;
using System.ComponentModel;

namespace CalraZo.Core.Rules.ReadDataRules;

/// <summary>
/// 读取Excel数据的规则
/// </summary> 
[JsonObject]
[TypeConverter(typeof(ParamExpandableConverter))]
public class ReadDataRule : ReadRule
{
    /// <summary>
    /// 创建读取Excel数据的规则
    /// </summary>
    public ReadDataRule() : base(null)
    {
    }

    /// <summary>
    /// 小数点精度
    /// </summary>
    [DefaultValue(2)]
    [Description("设置字段的小数点精度，默认为2位小数。")]
    [DisplayName("小数点精度")]
    [Browsable(true)]
    [JsonProperty(PropertyName = "Precision")]
    [PropertyOrder(2)]
    [Category("输出参数")]
    public int Precision { get; set; } = 2;
}
