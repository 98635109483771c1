using CalraZo.Editor.ExtendCollectionEditors;
using System.Drawing;

namespace CalraZo.Editor
{
    /// <summary>
    /// Three fill rule kinds are offered, and the list may mix them.
    /// </summary>
    public class DocDataFillRuleCollectionEditor : ExtendCollectionEditor
    {
        protected override Type[] CreateNewItemTypes()
        {
            return new Type[]
            {
                typeof(ValueDigitFillRuleExt),
                typeof(FixedValueFillRuleExt),
                typeof(FillWordRuleExt),
            };
        }
        /// <summary>
        /// The getter always returns 780 by 600, so assigned sizes are never read back from this
        /// property.
        /// </summary>
        protected override Size FormSize { get => new Size(780, 600); set => base.FormSize = value; }
    }
}
