using CalraZo.Editor.ExtendCollectionEditors;
using System.Drawing;

namespace CalraZo.Editor
{
    /// <summary>
    /// Offers the single-column and the row-content column extract rules, and the list may hold
    /// both kinds.
    /// </summary>
    public class MatchOutputColumnCollectionEditor : ExtendCollectionEditor
    {
        protected override Type[] CreateNewItemTypes()
        {
            return new Type[]
            {
                typeof(ExtractOutSingleColumnRuleExt),
                typeof(ExtractOutRowContentColumnRuleExt)
            };
        }
        /// <summary>
        /// The getter always returns 900 by 800, so assigned sizes are never read back from this
        /// property.
        /// </summary>
        protected override Size FormSize { get => new Size(900, 800); set => base.FormSize = value; }
    }
}
