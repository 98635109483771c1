
namespace CalraZo.Editor
{
    /// <summary>
    /// Keeps the parent's QueryRuleExt-only list and 900 by 800 size; only the caption differs.
    /// </summary>
    public class QueryRuleCollectionExtEditor : QueryRuleCollectionEditor
    {
        protected override Type[] CreateNewItemTypes()
        {
            return new Type[]
            {
                typeof(QueryRuleExt),
            };
        }
        /// <summary>
        /// This getter always returns null in place of the base caption.
        /// </summary>
        protected override string FormCaption { get => null; }
    }
}
