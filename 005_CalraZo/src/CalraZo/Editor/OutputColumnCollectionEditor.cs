using CalraZo.Editor.ExtendCollectionEditors;
using System.Drawing;

namespace CalraZo.Editor
{
    /// <summary>
    /// Offers the merge-output single-column and row-content column rules, unlike the extract-out
    /// types in MatchOutputColumnCollectionEditor.
    /// </summary>
    public class OutputColumnCollectionEditor : ExtendCollectionEditor
    {
        protected override Type[] CreateNewItemTypes()
        {
            return new Type[]
            {
                typeof(MergeOutputSingleColumnRuleExt),
                typeof(MergeOutputRowContentColumnRuleExt)
            };
        }
        /// <summary>
        /// The getter always returns 900 by 800, so assigned sizes are never read back from this
        /// property.
        /// </summary>
        protected override Size FormSize { get => new Size(900, 800); set => base.FormSize = value; }
    }
}
