/*
 * Restricts a table match output list to TableMatchOutputRule entries in a 900 by 800 dialog,
 * while MatchOutputColumnCollectionEditor covers the column rules of the same match output.
 */
using CalraZo.Editor.ExtendCollectionEditors;
using System.Drawing;

namespace CalraZo.Editor
{
    /// <summary>
    /// Table counterpart of MatchOutputColumnCollectionEditor, offering the table match output
    /// rule.
    /// </summary>
    public class MatchOutputTableCollectionEditor : ExtendCollectionEditor
    {
        public MatchOutputTableCollectionEditor(Type type) : base(type)
        {
        }

        protected override Type[] CreateNewItemTypes()
        {
            return new Type[]
            {
                typeof(Core.Rules.ContentMatchRules.TableMatchOutputRule),
            };
        }
        /// <summary>
        /// The setter passes its value to the base, but the getter never reads it back.
        /// </summary>
        protected override Size FormSize { get => new Size(900, 800); set => base.FormSize = value; }
    }
}
