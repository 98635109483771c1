/*
 * Describes a query rule whose regex is whatever the user types into RegexText. That text is
 * edited through a dedicated regex editor and serialized as "RegexText".
 */
using ExpandableConverters;
using Newtonsoft.Json;
using CalraZo.Base;
using CalraZo.Base.Attributes;
using System.ComponentModel;

namespace CalraZo.Core.Rules.QueryRules
{
    /// <summary>
    /// 正则语句的匹配规则
    /// </summary>
    [JsonObject]
    [TypeConverter(typeof(ParamExpandableConverter))]
    [DisplayName("正则表达式搜索(&T)")]
    public class RegexQueryRule : RegexQueryBaseRule
    {
        /// <summary>
        /// 正则文本属性
        /// </summary>
        [JsonProperty(PropertyName = "RegexText")]
        [PropertyOrder(2)]
        [Editor("CalraZo.Editor.RegexEditor, CalraZo.Editor, PublicKeyToken=741841825403d492", "System.Drawing.Design.UITypeEditor, System.Drawing, PublicKeyToken=b03f5f7f11d50a3a")]
        [DisplayName("规则表达式")]
        [Category("查询条件")]
        [Description("用于匹配的规则表达式，建议采用系统自动填写，不建议手动设置。")]
        [Browsable(true)]
        public virtual string RegexText { get; set; }

        /// <summary>
        /// 作用当前规则的正则表达式
        /// </summary>
        /// <returns></returns>
        public override string GetRegexText()
        {
            // The text is returned unchecked and may be null, so any validation of the pattern
            // must happen where it is used.
            return RegexText;
        }
    }
}
