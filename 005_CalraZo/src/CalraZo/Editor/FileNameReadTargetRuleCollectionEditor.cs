using CalraZo.Editor.ExtendCollectionEditors;
using System.Drawing;

namespace CalraZo.Editor
{
    /// <summary>
    /// Shares FileReadRuleExt with FileNameReadSrcRuleCollectionEditor; the two differ only in the
    /// property that uses them.
    /// </summary>
    public class FileNameReadTargetRuleCollectionEditor : ExtendCollectionEditor
    {
        protected override Type[] CreateNewItemTypes()
        {
            return new Type[]
            {
                typeof(FileReadRuleExt),
            };
        }
        /// <summary>
        /// The getter always returns 900 by 800, so assigned sizes are never read back from this
        /// property.
        /// </summary>
        protected override Size FormSize { get => new Size(900, 800); set => base.FormSize = value; }
    }
}
