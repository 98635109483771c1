using Newtonsoft.Json;
using CalraZo.Base.Attributes;
using System.ComponentModel;

namespace CalraZo.Core.Rules.ContentReadRules
{
    /// <summary>
    /// 表示正则表达式的基础类。
    /// </summary>
    [JsonObject]
    public abstract class RegexReadBaseRule : ContentReadRule
    {
        /// <summary>
        /// 获取正则表达式的文本。
        /// </summary>
        /// <returns>正则表达式的文本。</returns>
        public abstract string GetRegexText();

        /// <summary>
        /// Initializes a new instance of the <see cref="RegexReadBaseRule"/> class with the specified name and match logic.
        /// </summary>
        /// <param name="name">The name of the rule.</param>
        /// <param name="logic">The match logic of the rule.</param>
        protected RegexReadBaseRule(string name, MatchRuleLogic logic) : base(name, logic)
        {
        }

        protected RegexReadBaseRule()
        {
        }

        /// <summary>
        /// 子规则集合
        /// </summary>
        /// <value>子规则集合。</value>
        [Category("匹配条件")]
        [Browsable(false)]
        [Description("在使用当前规则匹配成功后，可将内容进一步使用子规则进行更精确的分析提取。")]
        [DisplayName("子规则集合")]
        [PropertyOrder(3)]
        [JsonProperty(PropertyName = nameof(ChildrenRules))]
        public virtual List<ContentReadRule> ChildrenRules { get; set; } = [];
    }
}
