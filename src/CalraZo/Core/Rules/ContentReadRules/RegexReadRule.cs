/*
 * Holds a regular expression that is stored as given, either typed in or filled in by the regex
 * editor, and serialized to JSON under the RegexText name. GetRegexText hands this text back
 * unchanged to whatever consumes regex-based read rules.
 */
using ExpandableConverters;
using Newtonsoft.Json;
using CalraZo.Base.Attributes;
using System.ComponentModel;

namespace CalraZo.Core.Rules.ContentReadRules
{
    /// <summary>
    /// 正则表达式匹配读取规则。
    /// </summary>
    /// <seealso cref="RegexReadBaseRule" />
    [TypeConverter(typeof(ParamExpandableConverter))]
    [JsonObject]
    [RuleProvider(typeof(RegexReadRules.RegexReadProvider))]
    public partial class RegexReadRule : RegexReadBaseRule
    {
        /// <summary>
        /// 规则表达式。
        /// </summary>
        private string? _regexText;

        /// <summary>
        /// 规则表达式
        /// </summary>
        [Category("匹配条件")]
        [Browsable(true)]
        [Description("用于内容匹配的规则表达式，建议采用系统自动填写，不建议手写。")]
        [Editor("CalraZo.Editor.RegexEditor, CalraZo.Editor, PublicKeyToken=741841825403d492", "System.Drawing.Design.UITypeEditor, System.Drawing, PublicKeyToken=b03f5f7f11d50a3a")]
        [DisplayName("规则表达式")]
        [PropertyOrder(2)]
        [JsonProperty(PropertyName = nameof(RegexText))]
        public virtual string? RegexText
        {
            // Returns the stored text as is, with no check that it is a valid pattern.
            get => _regexText;
            // Stores any value, including null or an empty string, without trimming.
            set => _regexText = value;
        }

        /// <summary>
        /// 获取正则表达式的文本。
        /// </summary>
        /// <returns>
        /// 正则表达式的文本，如果未设置正则表达式则返回<see langword="null"/>。
        /// </returns>
        public override string GetRegexText()
        {
            // Reads through the virtual property rather than the field, so a subclass overriding
            // RegexText changes what this returns. The result is null when nothing was set.
            return RegexText;
        }
    }
}
