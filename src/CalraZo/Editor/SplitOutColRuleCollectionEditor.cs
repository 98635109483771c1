/*
 * Restricts a split output column list to SplitOutputColumnRule alone.
 * OutputColumnCollectionEditor also offers that type but adds the source-table column rule.
 */
using CalraZo.Editor.ExtendCollectionEditors;
using System.Drawing;

namespace CalraZo.Editor
{
    /// <summary>
    /// Only SplitOutputColumnRule can be added here.
    /// </summary>
    public class SplitOutColRuleCollectionEditor : ExtendCollectionEditor
    {
        public SplitOutColRuleCollectionEditor(Type type) : base(type)
        {
        }

        protected override Type[] CreateNewItemTypes()
        {
            return new Type[]
            {
                typeof(Core.Rules.SplitOutputColumnRule),
            };
        }
        /// <summary>
        /// The getter fixes the size at 900 by 800, whatever was set.
        /// </summary>
        protected override Size FormSize { get => new Size(900, 800); set => base.FormSize = value; }
    }
}
