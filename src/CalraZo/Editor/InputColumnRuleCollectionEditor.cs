using CalraZo.Editor.ExtendCollectionEditors;
using System.Drawing;

namespace CalraZo.Editor
{
    /// <summary>
    /// Dialog for a rule list that accepts the two input column rules.
    /// </summary>
    public class InputColumnRuleCollectionEditor : ExtendCollectionEditor
    {
        public InputColumnRuleCollectionEditor(Type type) : base(type)
        {
        }

        protected override Type[] CreateNewItemTypes()
        {
            return new Type[]
            {
                typeof(Core.Rules.MergeReadRules.InputColumnReadRule),
                typeof(Core.Rules.MergeReadRules.InputMultiColumnReadRule),
            };
        }
        /// <summary>
        /// The getter always returns 900 by 800, so assigned sizes are never read back from this
        /// property.
        /// </summary>
        protected override Size FormSize { get => new Size(900, 800); set => base.FormSize = value; }
    }
}
