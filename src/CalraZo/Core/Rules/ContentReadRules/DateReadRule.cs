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
    [DisplayName("日期读取规则(&D)")]
    [JsonObject]
    [TypeConverter(typeof(ParamExpandableConverter))]
    public class DateReadRule : RegexReadRule
    {
        /// <summary>
        /// 获取或设置读取内容的正则表达式模式。
        /// </summary>
        /// <value>正则表达式模式。</value>
        [JsonProperty(IsReference = true)]
        [Browsable(true)]
        [DisplayName("规则表达式")]
        [PropertyOrder(2)]
        [Description("可读取内容示例：文本中包含多个日期：2023-04-13, 2023/04/13, 04-13-2023, 和 04/13/2023。")]
        public override string RegexText { get; set; } = @"\b\d{4}[-/]\d{2}[-/]\d{2}\b";
    }
}
