
namespace CalraZo.Editor
{
    /// <summary>
    /// Keeps the parent's query rule list and 900 by 800 size; only the caption differs.
    /// </summary>
    public class QueryRuleCollectionExtEditor : QueryRuleCollectionEditor
    {
        public QueryRuleCollectionExtEditor(Type type) : base(type)
        {
        }

        protected override Type[] CreateNewItemTypes()
        {
            return ConcreteTypesOf(typeof(Core.Rules.QueryRules.ContentQueryRule));
        }
        /// <summary>
        /// This getter always returns null in place of the base caption.
        /// </summary>
        protected override string FormCaption { get => null; }
    }
}
