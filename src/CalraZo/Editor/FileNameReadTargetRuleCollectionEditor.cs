using CalraZo.Editor.ExtendCollectionEditors;
using System.Drawing;

namespace CalraZo.Editor
{
    /// <summary>
    /// Offers TargeFileNameInputRule, the twin of FileNameReadSrcRuleCollectionEditor; the two differ in the
    /// property that uses them.
    /// </summary>
    public class FileNameReadTargetRuleCollectionEditor : ExtendCollectionEditor
    {
        public FileNameReadTargetRuleCollectionEditor(Type type) : base(type)
        {
        }

        protected override Type[] CreateNewItemTypes()
        {
            return new Type[]
            {
                typeof(Core.Rules.Files.TargeFileNameInputRule),
            };
        }
        /// <summary>
        /// The getter always returns 900 by 800, so assigned sizes are never read back from this
        /// property.
        /// </summary>
        protected override Size FormSize { get => new Size(900, 800); set => base.FormSize = value; }
    }
}
