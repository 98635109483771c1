using CalraZo.Editor.ExtendCollectionEditors;
using System.Drawing;

namespace CalraZo.Editor
{
    /// <summary>
    /// Offers SrcFileNameInputRule, FileNameReadTargetRuleCollectionEditor its target twin; a change
    /// to their FileNameInputRule base affects both lists.
    /// </summary>
    public class FileNameReadSrcRuleCollectionEditor : ExtendCollectionEditor
    {
        public FileNameReadSrcRuleCollectionEditor(Type type) : base(type)
        {
        }

        protected override Type[] CreateNewItemTypes()
        {
            return new Type[]
            {
                typeof(Core.Rules.Files.SrcFileNameInputRule),
            };
        }
        /// <summary>
        /// The getter always returns 900 by 800, so assigned sizes are never read back from this
        /// property.
        /// </summary>
        protected override Size FormSize { get => new Size(900, 800); set => base.FormSize = value; }
    }
}
