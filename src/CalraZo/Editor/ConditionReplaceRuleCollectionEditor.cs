using CalraZo.Editor.ExtendCollectionEditors;
using System.Drawing;

namespace CalraZo.Editor
{
    /// <summary>
    /// Dialog for a rule list that only accepts ConditionReplaceRule entries; it opens at a
    /// fixed 900 by 800 size.
    /// </summary>
    public class ConditionReplaceRuleCollectionEditor : ExtendCollectionEditor
    {
        public ConditionReplaceRuleCollectionEditor(Type type) : base(type)
        {
        }

        protected override Type[] CreateNewItemTypes()
        {
            return new Type[]
            {
                typeof(Core.Rules.ContentReplaceRules.ConditionReplaceRule),
            };
        }
        /// <summary>
        /// The getter always returns 900 by 800, so any size assigned through the setter is never
        /// read back from this property.
        /// </summary>
        protected override Size FormSize { get => new Size(900, 800); set => base.FormSize = value; }
    }
}
