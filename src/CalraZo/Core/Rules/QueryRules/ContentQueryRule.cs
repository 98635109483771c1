/*
 * Abstract base for rules that query content, holding two settings that are saved to JSON and
 * shown in a property grid: the column to search (Col) and how several conditions combine
 * (RuleLogic). The ObservableProperty fields generate those public properties with change
 * notification. The other properties are read-only, hidden from both JSON and the grid, and feed
 * ToString; subclasses override Type, RuleQueryCompare or RuleValue.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using ExpandableConverters;
using Newtonsoft.Json;
using CalraZo.Base.Attributes;
using System.ComponentModel;

namespace CalraZo.Core.Rules.QueryRules
{
    /// <summary>
    /// 内容类型的查询规则抽象类
    /// </summary>
    [JsonObject]
    [TypeConverter(typeof(ParamExpandableConverter))]
    public abstract partial class ContentQueryRule : DataRule
    {
        protected ContentQueryRule()
        {
        }

        /// <summary>
        /// Field initializers run first, so Col is still empty here.
        /// </summary>
        protected ContentQueryRule(QueryRuleLogic logic)
        {
            // Writes the backing field directly, so the generated RuleLogic setter and its change
            // notification are bypassed.
            ruleLogic = logic;
        }

        /// <inheritdoc/>
        public override string ToString()
        {
            // Builds text like [Type]-[A]-[Compare]-["abc"] followed by one trailing space. In the
            // verbatim string, each doubled quote prints one quote, so RuleValue always appears in
            // quotes. An empty Col prints as [], not as *.
            return $@"[{this.Type}]-[{this.Col}]-[{this.RuleQueryCompare}]-[""{this.RuleValue}""] ";
        }

        /// <summary>规则类型名称。</summary>
        [Browsable(false)]
        [JsonIgnore]
        public virtual string Type => RuleName;

        /// <summary>
        /// Only a TextContentQueryRule with non-null ChildRules returns a real list. Any other case
        /// builds a new empty list on every read, so items added to it are lost.
        /// </summary>
        [Browsable(false)]
        [JsonIgnore]
        public List<ContentQueryRule> MatchRules => (this as TextContentQueryRule)?.ChildRules ?? [];

        /// <summary>比较方式。</summary>
        [Browsable(false)]
        [JsonIgnore]
        public virtual object RuleQueryCompare => RuleLogic;

        /// <summary>比较的值。</summary>
        [Browsable(false)]
        [JsonIgnore]
        public virtual object RuleValue => null;

        #region Public Properties

        /// <summary>
        /// 查询列
        /// </summary>
        [property: DisplayName("查询列")]
        [property: Description("设置工作表列号可用于精确查询工作表中指定列，空值或者'*'为查询所有列。")]
        [property: JsonProperty(PropertyName = "Col")]
        [property: DefaultValue("")]
        [property: PropertyOrder(2)]
        [property: Category("查询条件"), Browsable(true)]
        [ObservableProperty]
        private string _col = string.Empty;

        /// <summary>
        /// 查询条件逻辑
        /// </summary>
        [property: DisplayName("查询逻辑")]
        [property: Description("表示多个条件组合时的逻辑是都满足条件还是仅满足一个即可。")]
        [property: DefaultValue(QueryRuleLogic.Or)]
        [property: JsonProperty(PropertyName = "RuleLogic")]
        [property: PropertyOrder(1)]
        [property: Category("条件组合逻辑"), Browsable(true)]
        [ObservableProperty]
        private QueryRuleLogic ruleLogic = QueryRuleLogic.Or;

        #endregion Public Properties
    }
}
