/*
 * Restricts a merge output table list to MergeOutputTable entries from the Other rules namespace,
 * and opens the dialog at 900 by 800.
 */
using CalraZo.Editor.ExtendCollectionEditors;
using System.Drawing;

namespace CalraZo.Editor
{
    /// <summary>
    /// Dialog for a rule list that only accepts MergeOutputTable entries.
    /// </summary>
    public class MergeOutputTableCollectionEditor : ExtendCollectionEditor
    {
        public MergeOutputTableCollectionEditor(Type type) : base(type)
        {
        }

        protected override Type[] CreateNewItemTypes()
        {
            return new Type[]
            {
                typeof(Core.Rules.Other.MergeOutputTable),
            };
        }
        /// <summary>
        /// Every read of the getter builds a new 900 by 800 size, so a set value does not change
        /// what is read here.
        /// </summary>
        protected override Size FormSize { get => new Size(900, 800); set => base.FormSize = value; }
    }
}
