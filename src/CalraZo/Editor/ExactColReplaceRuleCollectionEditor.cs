using CalraZo.Editor.ExtendCollectionEditors;
using System.Drawing;

namespace CalraZo.Editor
{
    /// <summary>
    /// Dialog for a rule list that accepts every column replace rule (ExactColReplaceRule<T>).
    /// </summary>
    public class ExactColReplaceRuleCollectionEditor : ExtendCollectionEditor
    {
        public ExactColReplaceRuleCollectionEditor(Type type) : base(type)
        {
        }

        protected override Type[] CreateNewItemTypes()
        {
            return ConcreteTypesOf(typeof(Core.Rules.ContentReplaceRules.ExactColReplaceRule<>));
        }
        /// <summary>
        /// The getter always returns 900 by 800, so assigned sizes are never read back from this
        /// property.
        /// </summary>
        protected override Size FormSize { get => new Size(900, 800); set => base.FormSize = value; }
    }
}
