using ExpandableConverters;
using Newtonsoft.Json;
using CalraZo.Base;
using CalraZo.Base.Attributes;
using System.ComponentModel;

namespace CalraZo.Core.Rules.QueryRules
{
    /// <summary>
    /// 数值内容匹配
    /// </summary>
    [TypeConverter(typeof(ParamExpandableConverter))]
    [DisplayName("数值内容搜索(&N)")]
    [JsonObject]
    public class NumberContentQueryRule : ValueContentQueryRule<double?>
    {
        /// <summary>
        /// 查询内容
        /// </summary>
        [TypeConverter(typeof(DoubleConverter))]
        [PropertyOrder(6)]
        [DisplayName("查询内容")]
        [Description("用于查询搜索匹配的内容。")]
        [Category("查询条件")]
        [Browsable(true)]
        [JsonProperty(PropertyName = "Value", IsReference = true)]
        [DefaultValue(null)]
        public override double? Value { get => base.Value; set => base.Value = value; }
    }
}
