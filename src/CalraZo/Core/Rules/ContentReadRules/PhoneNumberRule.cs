/*
 * Supplies the default pattern for reading landline numbers. An assigned pattern overrides it, and
 * assigning null restores it.
 */
using System.ComponentModel;
using ExpandableConverters;
using Newtonsoft.Json;
using CalraZo.Base.Attributes;

namespace CalraZo.Core.Rules.ContentReadRules
{
    /// <summary>
    /// 电话号码匹配规则。
    /// </summary>
    [DisplayName("电话号码读取规则(&P)")]
    [JsonObject]
    [TypeConverter(typeof(ParamExpandableConverter))]
    public class PhoneNumberRule : RegexReadRule
    {
        private string phoneNumber;

        /// <inheritdoc />
        [DisplayName("规则表达式")]
        [Browsable(true)]
        [Description("可读取内容示例：办公室电话是010-12345678或(020)87654321或(0123)87654321或073487654321或0123-87654321或0123-87654321-812，注意我的分机号。")]
        [PropertyOrder(2)]
        [JsonProperty(IsReference = true)]
        public override string RegexText
        {
            // The area code is 0 plus 2–3 digits, written in parentheses or followed by an
            // optional hyphen. Then come 7–8 digits and an optional hyphenated 1–4 digit
            // extension, so 0123-87654321-812 matches whole.
            get => phoneNumber ?? @"(?<!\d)(?:\(0\d{2,3}\)|0\d{2,3}-?)\d{7,8}(?:-\d{1,4})?(?!\d)";
            set => phoneNumber = value;
        }
    }
}
