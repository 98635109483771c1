using CalraZo.Editor.ExtendCollectionEditors;
using System.Drawing;

namespace CalraZo.Editor
{
    /// <summary>
    /// Offers DataReadRuleExt only; the document-level variant belongs to
    /// DataReadDocRuleCollectionEditor.
    /// </summary>
    public class DataReadRuleCollectionEditor : ExtendCollectionEditor
    {
        protected override Type[] CreateNewItemTypes()
        {
            return new Type[]
            {
                typeof(DataReadRuleExt),
            };
        }
        /// <summary>
        /// The getter always returns 900 by 800, so assigned sizes are never read back from this
        /// property.
        /// </summary>
        protected override Size FormSize { get => new Size(900, 800); set => base.FormSize = value; }
    }
}
