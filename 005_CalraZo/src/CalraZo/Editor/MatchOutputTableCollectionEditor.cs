using CalraZo.Editor.ExtendCollectionEditors;
using System.Drawing;

namespace CalraZo.Editor
{
    /// <summary>
    /// Table counterpart of MatchOutputColumnCollectionEditor, offering the single-table and
    /// row-content table extract rules.
    /// </summary>
    public class MatchOutputTableCollectionEditor : ExtendCollectionEditor
    {
        protected override Type[] CreateNewItemTypes()
        {
            return new Type[]
            {
                typeof(ExtractOutSingleTableRuleExt),
                typeof(ExtractOutRowContentTableRuleExt)
            };
        }
        /// <summary>
        /// The getter always returns 900 by 800, so assigned sizes are never read back from this
        /// property.
        /// </summary>
        protected override Size FormSize { get => new Size(900, 800); set => base.FormSize = value; }
    }
}
