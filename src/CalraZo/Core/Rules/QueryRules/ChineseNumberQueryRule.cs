/*
 * Builds a regex for Chinese numerals by choosing between two fixed patterns with IgnoreCase. The
 * rule inherits its child rules from the text rule base, which keeps that list. GetRegexText does
 * not read OriginContent at all.
 */
using ExpandableConverters;
using Newtonsoft.Json;
using CalraZo.Base;
using CalraZo.Base.Attributes;
using CalraZo.Base.Helpers;
using System.ComponentModel;

namespace CalraZo.Core.Rules.QueryRules
{
    /// <summary>
    /// 中文数字查询规则
    /// </summary>
    [TypeConverter(typeof(ParamExpandableConverter))]
    [DisplayName("中文数字搜索(&C)")]
    [JsonObject]
    public class ChineseNumberQueryRule : RegexQueryBaseRule
    {
        /// <summary>
        /// The base list is reused as the storage. This override hides the list from the property
        /// grid but still serializes it under "ChildRules" with reference tracking.
        /// </summary>
        [JsonProperty(PropertyName = "ChildRules", IsReference = true)]
        [JsonConverter(typeof(CollectionJsonConvert<List<ContentQueryRule>>))]
        [Browsable(false)]
        public override List<ContentQueryRule> ChildRules { get => base.ChildRules; set => base.ChildRules = value; }

        /// <summary>
        /// 获取当前规则的正则式
        /// </summary>
        /// <returns>正则文本</returns>
        /// <summary>
        /// 只匹配小写中文数字。
        /// </summary>
        [Browsable(true)]
        [DisplayName("忽略大小写")]
        [Category("查询条件")]
        [PropertyOrder(4)]
        [DefaultValue(false)]
        [JsonProperty(PropertyName = "IgnoreCase")]
        public virtual bool IgnoreCase { get; set; }

        /// <summary>
        /// The regex is rebuilt on every call from IgnoreCase alone, so changing that flag takes
        /// effect on the next call without any cached state.
        /// </summary>
        public override string GetRegexText()
        {
            var builder = new System.Text.StringBuilder();

            // A true value picks the short single-character class, and false picks the long
            // grouped alternation.
            if (IgnoreCase)
            {
                // The character-class literal goes through the GetByteArrayWithBom and
                // FromByteArray helpers before it is appended. The pattern matches exactly one
                // character from that set per match.
                builder.Append("[零一二三四五六七八九十百千万亿]".GetByteArrayWithBom().FromByteArray());
            }
            else
            {
                // Each digit group accepts a set of single characters, or one or more zeros
                // followed by that digit, so "03" and "0003" match the third group while a bare
                // "3" does not.
                builder.Append("(([零一壹①]|[0]+1)|([二贰②]|[0]+2)|([三叁③]|[0]+3)|([四肆]|[0]+4)|([五伍]|[0]+5)" +
                    "|([六陆]|[0]+6)|([七柒]|[0]+7)|([八捌]|[0]+8)|([九玖]|[0]+9)" +
                    "|([十拾十])|([百佰佰])|([千仟千])|([万万亿]))");
            }
            // The builder only ever holds one of the two literals, so the result is either the
            // class pattern or the alternation.
            return builder.ToString();
        }
    }
}
