using CalraZo.Editor.ExtendCollectionEditors;
using System.Drawing;

namespace CalraZo.Editor
{
    /// <summary>
    /// Offers the split output column and source-table column rules, unlike the match-result
    /// types in MatchOutputColumnCollectionEditor.
    /// </summary>
    public class OutputColumnCollectionEditor : ExtendCollectionEditor
    {
        public OutputColumnCollectionEditor(Type type) : base(type)
        {
        }

        protected override Type[] CreateNewItemTypes()
        {
            return new Type[]
            {
                typeof(Core.Rules.SplitOutputColumnRule),
                typeof(Core.Rules.ContentMatchRules.OuputOrgColumnRule),
            };
        }
        /// <summary>
        /// The getter always returns 900 by 800, so assigned sizes are never read back from this
        /// property.
        /// </summary>
        protected override Size FormSize { get => new Size(900, 800); set => base.FormSize = value; }
    }
}
