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
    [DisplayName("整数读取规则(&I)")]
    [JsonObject]
    [TypeConverter(typeof(ParamExpandableConverter))]
    public class IntegerDateReadRule : RegexReadRule
    {
        /// <summary>
        /// 获取或设置读取内容的正则表达式模式。
        /// </summary>
        /// <value>正则表达式模式。</value>
        [JsonProperty(IsReference = true)]
        [Browsable(true)]
        [DisplayName("规则表达式")]
        [PropertyOrder(2)]
        [Description("可读取内容示例：汉东省220kV兴山变配套送出10kV汉江Ⅱ回新建等工程")]
        public override string RegexText { get; set; } = @"\d+";
    }
}
