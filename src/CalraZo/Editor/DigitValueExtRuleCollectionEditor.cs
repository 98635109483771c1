/*
 * Offers the number and regex extension rules from the DataExtractRules namespace in a 780 by 600
 * dialog. DigitValueDocExtRuleCollectionEditor mirrors it with the document table types.
 */
using CalraZo.Editor.ExtendCollectionEditors;
using System.Drawing;

namespace CalraZo.Editor
{
    /// <summary>
    /// Offers NumberValueExtRule and RegexValueExtRule, which are not the same types
    /// listed by DigitValueDocExtRuleCollectionEditor.
    /// </summary>
    public class DigitValueExtRuleCollectionEditor : ExtendCollectionEditor
    {
        public DigitValueExtRuleCollectionEditor(Type type) : base(type)
        {
        }

        protected override Type[] CreateNewItemTypes()
        {
            return new Type[]
            {
                typeof(Core.Rules.DataExtractRules.NumberValueExtRule),
                typeof(Core.Rules.DataExtractRules.RegexValueExtRule),
            };
        }
        /// <summary>
        /// The getter returns a new 780 by 600 size on each read, whatever was set.
        /// </summary>
        protected override Size FormSize { get => new Size(780, 600); set => base.FormSize = value; }
    }
}
