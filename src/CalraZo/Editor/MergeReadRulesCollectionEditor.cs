using CalraZo.Editor.ExtendCollectionEditors;
using System.Drawing;

namespace CalraZo.Editor
{
    /// <summary>
    /// Three merge read kinds are offered, and the order of this array sets the order of the
    /// choices when adding an entry.
    /// </summary>
    public class MergeReadRulesCollectionEditor : ExtendCollectionEditor
    {
        public MergeReadRulesCollectionEditor(Type type) : base(type)
        {
        }

        protected override Type[] CreateNewItemTypes()
        {
            return new Type[]
            {
                typeof(Core.Rules.MergeReadRules.ColumnFieldReadRule),
                typeof(Core.Rules.MergeReadRules.ColumnLocationReadRule),
                typeof(Core.Rules.MergeReadRules.RowColumnReadRule),
            };
        }
        /// <summary>
        /// This dialog uses the 800 by 600 size, and the getter always returns it.
        /// </summary>
        protected override Size FormSize { get => new Size(800, 600); set => base.FormSize = value; }
    }
}
