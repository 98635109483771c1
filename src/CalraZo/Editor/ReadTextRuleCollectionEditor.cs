/*
 * Restricts a text read rule list to ReadTextRule entries and opens the dialog at 800 by 600, the
 * size MergeReadRulesCollectionEditor also uses.
 */
using CalraZo.Editor.ExtendCollectionEditors;
using System.Drawing;

namespace CalraZo.Editor
{
    /// <summary>
    /// The text read rule (ReadTextRule) is offered.
    /// </summary>
    public class ReadTextRuleCollectionEditor : ExtendCollectionEditor
    {
        public ReadTextRuleCollectionEditor(Type type) : base(type)
        {
        }

        protected override Type[] CreateNewItemTypes()
        {
            return new Type[]
            {
                typeof(Core.Rules.ReadDataRules.ReadTextRule),
            };
        }
        /// <summary>
        /// The getter returns 800 by 600 on each read, not the value last set.
        /// </summary>
        protected override Size FormSize { get => new Size(800, 600); set => base.FormSize = value; }
    }
}
