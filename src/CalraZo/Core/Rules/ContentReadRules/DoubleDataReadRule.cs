using System.ComponentModel;
using ExpandableConverters;
using Newtonsoft.Json;
using CalraZo.Base.Attributes;
using CalraZo.Core;

namespace CalraZo.Core.Rules.ContentReadRules
{
    /// <summary>
    /// 表示自定义的规格表达式代表的内容集合搜索规则。
    /// </summary>
    [DisplayName("小数读取规则(&D)")]
    [JsonObject]
    [TypeConverter(typeof(ParamExpandableConverter))]
    public class DoubleDataReadRule : RegexReadRule
    {
        /// <summary>
        /// 获取或设置读取内容的正则表达式模式。
        /// </summary>
        /// <value>正则表达式模式。</value>
        [JsonProperty(IsReference = true)]
        [Browsable(true)]
        [DisplayName("规则表达式")]
        [PropertyOrder(2)]
        [Description("可读取内容示例：我这个月工资只有23564.23元另外补贴1.23e-4，需要扣款-6354.23")]
        public override string RegexText { get; set; } = @"[+-]?\d+(\.\d+)?([eE][+-]?\d+)?";

    }
}
