using CalraZo.Editor.ExtendCollectionEditors;
using System.Drawing;

namespace CalraZo.Editor
{
    /// <summary>
    /// Dialog for a rule list that accepts every content read rule (ContentReadRule); it opens at a fixed 900
    /// by 800 size.
    /// </summary>
    public class ContentReadRuleCollectionEditor : ExtendCollectionEditor
    {
        public ContentReadRuleCollectionEditor(Type type) : base(type)
        {
        }

        protected override Type[] CreateNewItemTypes()
        {
            return ConcreteTypesOf(typeof(Core.Rules.ContentReadRules.ContentReadRule));
        }
        /// <summary>
        /// The getter always returns 900 by 800, so any size assigned through the setter is never
        /// read back from this property.
        /// </summary>
        protected override Size FormSize { get => new Size(900, 800); set => base.FormSize = value; }
    }
}
