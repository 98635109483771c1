using CalraZo.Editor.ExtendCollectionEditors;
using System.Drawing;

namespace CalraZo.Editor
{
    /// <summary>
    /// Dialog for a rule list that accepts every simple replace rule (SimpleReplaceRule<T>).
    /// </summary>
    public class SimpleReplaceRuleCollectionEditor : ExtendCollectionEditor
    {
        public SimpleReplaceRuleCollectionEditor(Type type) : base(type)
        {
        }

        protected override Type[] CreateNewItemTypes()
        {
            return ConcreteTypesOf(typeof(Core.Rules.ContentReplaceRules.SimpleReplaceRule<>));
        }
        /// <summary>
        /// The getter always returns 900 by 800, so assigned sizes are never read back from this
        /// property.
        /// </summary>
        protected override Size FormSize { get => new Size(900, 800); set => base.FormSize = value; }
    }
}
