using CalraZo.Editor.ExtendCollectionEditors;
using System.Drawing;

namespace CalraZo.Editor
{
    /// <summary>
    /// Offers InRangeDigitValueExtRule and CharTypeCntDocExtRule, which are not the same types
    /// listed by DigitValueDocExtRuleCollectionEditor.
    /// </summary>
    public class DigitValueExtRuleCollectionEditor : ExtendCollectionEditor
    {
        protected override Type[] CreateNewItemTypes()
        {
            return new Type[]
            {
                typeof(InRangeDigitValueExtRule),
                typeof(CharTypeCntDocExtRule)
            };
        }
        /// <summary>
        /// The getter always returns 780 by 600, whatever was assigned.
        /// </summary>
        protected override Size FormSize { get => new Size(780, 600); set => base.FormSize = value; }
    }
}
