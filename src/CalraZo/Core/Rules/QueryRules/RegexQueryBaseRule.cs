/*
 * Serves as the base for query rules driven by a regex pattern. Subclasses supply the pattern
 * through GetRegexText. OriginContent records the text the pattern was derived from and is
 * serialized while staying hidden from the property grid.
 */
using Newtonsoft.Json;
using CalraZo.Base;
using System.ComponentModel;

namespace CalraZo.Core.Rules.QueryRules
{
    /// <summary>
    /// 正则式为基础的规则
    /// </summary>
    [JsonObject]
    public abstract class RegexQueryBaseRule : TextContentQueryRule
    {
        /// <summary>
        /// 获取当前规则的正则
        /// </summary>
        /// <returns></returns>
        public abstract string GetRegexText();

        /// <summary>
        /// 基于正则匹配为基础的查询
        /// </summary>
        /// <param name="originContent">原始匹配的内容</param>
        /// <param name="logic">匹配列的匹配逻辑</param>
        protected RegexQueryBaseRule(string originContent, QueryRuleLogic logic) : base(logic)
        {
            // The source text is stored only here; the match logic goes to the text rule base,
            // which owns it.
            OriginContent = originContent;
        }

        /// <summary>
        /// Leaves OriginContent null. Json.NET can then construct the rule and fill OriginContent
        /// from the "OriginContent" field.
        /// </summary>
        protected RegexQueryBaseRule()
        {
        }

        /// <summary>
        /// 生成规则表达式所依据的原始内容。
        /// </summary>
        [Browsable(false)]
        [JsonProperty(PropertyName = nameof(OriginContent))]
        public string OriginContent { get; set; }
    }
}
