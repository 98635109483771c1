using System.ComponentModel;
using ExpandableConverters;
using Newtonsoft.Json;
using CalraZo.Base.Attributes;
using CalraZo.Core;

namespace CalraZo.Core.Rules.ContentReadRules
{
    /// <summary>
    /// 表示日期时间的内容集合搜索规则。
    /// </summary>
    [DisplayName("日期时间读取规则(&T)")]
    [JsonObject]
    [TypeConverter(typeof(ParamExpandableConverter))]
    public class DateTiemReadRule : RegexReadRule
    {
        /// <summary>
        /// 获取或设置读取内容的正则表达式模式。
        /// </summary>
        /// <value>正则表达式模式。</value>
        [JsonProperty(IsReference = true)]
        [Browsable(true)]
        [DisplayName("规则表达式")]
        [PropertyOrder(2)]
        [Description("可读取内容示例：文本中包含多个日期时间：2023-04-13 12:34:56, 04/13/2023 12:34:56, 和 04-13-2023 12:34:56。")]
        public override string RegexText { get; set; } = @"\b\d{4}[-/]\d{2}[-/]\d{2} \d{2}:\d{2}:\d{2}\b";
    }
}
