/*
 * Offers whatever ConcreteTypesOf returns for ContentQueryRule in a 900 by 800 dialog.
 * QueryRuleCollectionExtEditor derives from this class and keeps its size.
 */
using CalraZo.Editor.ExtendCollectionEditors;
using System.Drawing;

namespace CalraZo.Editor
{
    public class QueryRuleCollectionEditor : ExtendCollectionEditor
    {
        public QueryRuleCollectionEditor(Type type) : base(type)
        {
        }

        protected override Type[] CreateNewItemTypes()
        {
            return ConcreteTypesOf(typeof(Core.Rules.QueryRules.ContentQueryRule));
        }
        protected override Size FormSize { get => new Size(900, 800); set => base.FormSize = value; }
    }
}
