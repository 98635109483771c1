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
    [DisplayName("电子邮箱读取规则(&E)")]
    [JsonObject]
    [TypeConverter(typeof(ParamExpandableConverter))]
    public class EmailReadRule : RegexReadRule
    {
        /// <summary>
        /// 获取或设置读取内容的正则表达式模式。
        /// </summary>
        /// <value>正则表达式模式。</value>
        [JsonProperty(IsReference = true)]
        [DisplayName("规则表达式")]
        [PropertyOrder(2)]
        [Description("可读取内容示例：请联系我们获取更多信息：info@example.com 或 support@mydomain.org")]
        [Browsable(true)]
        public override string RegexText { get; set; } = @"\b[\w.%+-]+@[\w.-]+\.[a-zA-Z]{2,}\b";
    }
}
