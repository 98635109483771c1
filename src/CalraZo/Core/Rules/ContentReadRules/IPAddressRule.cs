/*
 * Supplies the default regular expression that reads IPv4 addresses out of content. It is shown in
 * a property grid and serialized to JSON. An assigned pattern replaces the default until null is
 * assigned again.
 */
using System.ComponentModel;
using ExpandableConverters;
using Newtonsoft.Json;
using CalraZo.Base.Attributes;

namespace CalraZo.Core.Rules.ContentReadRules
{
    /// <summary>
    /// 检测是否存在IP地址的规则。
    /// </summary>
    [JsonObject]
    [TypeConverter(typeof(ParamExpandableConverter))]
    [DisplayName("IP地址读取规则(&I)")]
    public class IPAddressRule : RegexReadRule
    {
        private string ip;

        /// <inheritdoc />
        [Browsable(true)]
        [DisplayName("规则表达式")]
        [Description("可读取内容示例：服务器IP是192.168.1.1及192.168.1.255")]
        [PropertyOrder(2)]
        [JsonProperty(IsReference = true)]
        public override string RegexText
        {
            get => ip ?? @"(?<![\d.])(?:(?:25[0-5]|2[0-4]\d|1?\d?\d)\.){3}(?:25[0-5]|2[0-4]\d|1?\d?\d)(?![\d.])";
            set => ip = value;
        }
    }
}
