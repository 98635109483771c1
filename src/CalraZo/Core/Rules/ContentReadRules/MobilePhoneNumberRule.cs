/*
 * Supplies the default pattern for reading mobile numbers. An assigned pattern overrides it, and
 * assigning null restores it.
 */
using System.ComponentModel;
using ExpandableConverters;
using Newtonsoft.Json;
using CalraZo.Base.Attributes;

namespace CalraZo.Core.Rules.ContentReadRules
{
    /// <summary>
    /// 手机号码匹配规则。
    /// </summary>
    [JsonObject]
    [DisplayName("手机号码读取规则(&M)")]
    [TypeConverter(typeof(ParamExpandableConverter))]
    public class MobilePhoneNumberRule : RegexReadRule
    {
        private string phoneNumber;

        /// <inheritdoc />
        [Browsable(true)]
        [DisplayName("规则表达式")]
        [Description("可读取内容示例：我的联系电话是13888888888或18988888888")]
        [PropertyOrder(2)]
        [JsonProperty(IsReference = true)]
        public override string RegexText
        {
            // The pattern needs 11 digits: a 1, then 3–9, then nine more, as in 13888888888. The
            // digit lookarounds prevent matching inside a longer digit run.
            get => phoneNumber ?? @"(?<!\d)1[3-9]\d{9}(?!\d)";
            set => phoneNumber = value;
        }
    }
}
