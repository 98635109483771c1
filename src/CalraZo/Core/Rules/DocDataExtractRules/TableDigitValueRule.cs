using Newtonsoft.Json;
using System.ComponentModel;
using CommunityToolkit.Mvvm.ComponentModel;
using ExpandableConverters;
using CalraZo.Base.Attributes;
using CalraZo.Core.RuleInterface;

namespace CalraZo.Core.Rules.DocDataExtractRules
{
    /// <summary>
    /// 描 述：数字取值列规则
    /// </summary>
    [JsonObject]
    [DisplayName("数值取值字段(&D)")]
    [TypeConverter(typeof(ParamExpandableConverter))]
    public partial class TableDigitValueRule : TableReadValueRule,IValueDataRule
    {
        /// <summary>
        /// Number of decimal places in the output. For example, 2 turns 3.14159 into 3.14. A new
        /// instance starts at 2, the DefaultValue.
        /// </summary>
        [ObservableProperty]
        [property: DefaultValue(2)]
        [property: Description("设置字段的小数点精度，默认为2位小数。")]
        [property: Category("输出参数")]
        [property: DisplayName("小数点精度")]
        [property: PropertyOrder(2)]
        [property: JsonProperty(PropertyName = "Precision")]
        [property: Browsable(true)]
        private int precision = 2;

        /// <summary>
        /// Unit factor for the value that is read. For example, 1.5 read with a factor of 10000
        /// becomes 15000. A new instance starts at 1, the DefaultValue.
        /// </summary>
        [ObservableProperty]
        [property: DefaultValue(1)]
        [property: Description("用于读取数据的单位转换，例如：万元转元可以设置为10000。")]
        [property: Category("取值参数")]
        [property: DisplayName("取值因子")]
        [property: PropertyOrder(7)]
        [property: JsonProperty(PropertyName = "Factor")]
        [property: Browsable(true)]
        private double factor = 1;
        /// <summary>
        /// The property grid and rule lists show the rule by its Description.
        /// </summary>
        public override string ToString()
        {
            return Description;
        }
    }
}
