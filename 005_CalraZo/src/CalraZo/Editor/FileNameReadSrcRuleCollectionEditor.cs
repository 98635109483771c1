using CalraZo.Editor.ExtendCollectionEditors;
using System.Drawing;

namespace CalraZo.Editor
{
    /// <summary>
    /// Offers the same FileReadRuleExt type as FileNameReadTargetRuleCollectionEditor, so a change
    /// to that type affects both lists.
    /// </summary>
    public class FileNameReadSrcRuleCollectionEditor : ExtendCollectionEditor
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
