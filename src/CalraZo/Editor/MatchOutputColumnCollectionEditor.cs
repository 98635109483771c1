using CalraZo.Editor.ExtendCollectionEditors;
using System.Drawing;

namespace CalraZo.Editor
{
    /// <summary>
    /// Offers the match-result and the source-table output column rules, and the list may hold
    /// both kinds.
    /// </summary>
    public class MatchOutputColumnCollectionEditor : ExtendCollectionEditor
    {
        public MatchOutputColumnCollectionEditor(Type type) : base(type)
        {
        }

        protected override Type[] CreateNewItemTypes()
        {
            return new Type[]
            {
                typeof(Core.Rules.ContentMatchRules.MatchOuputColumnRule),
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
