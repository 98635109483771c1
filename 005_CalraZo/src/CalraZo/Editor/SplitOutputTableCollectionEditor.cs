using CalraZo.Editor.ExtendCollectionEditors;
using System.Drawing;

namespace CalraZo.Editor
{
    /// <summary>
    /// Three split-output table kinds (single, row content and column content) are offered, and the
    /// list may mix them.
    /// </summary>
    public class SplitOutputTableCollectionEditor : ExtendCollectionEditor
    {
        protected override Type[] CreateNewItemTypes()
        {
            return new Type[]
            {
                typeof(SplitOutputSingleTableRuleExt),
                typeof(SplitOutputRowContentTableRuleExt),
                typeof(SplitOutputColContentTableRuleExt)
            };
        }
        /// <summary>
        /// The getter always returns 900 by 800, so assigned sizes are never read back from this
        /// property.
        /// </summary>
        protected override Size FormSize { get => new Size(900, 800); set => base.FormSize = value; }
    }
}
