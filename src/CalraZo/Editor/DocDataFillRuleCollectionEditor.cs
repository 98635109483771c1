using CalraZo.Editor.ExtendCollectionEditors;
using System.Drawing;

namespace CalraZo.Editor
{
    /// <summary>
    /// Two fill rule kinds are offered, and the list may mix them.
    /// </summary>
    public class DocDataFillRuleCollectionEditor : ExtendCollectionEditor
    {
        public DocDataFillRuleCollectionEditor(Type type) : base(type)
        {
        }

        protected override Type[] CreateNewItemTypes()
        {
            return new Type[]
            {
                typeof(Core.Rules.DocDataFillRules.TableLocationFillRule),
                typeof(Core.Rules.DocDataFillRules.TemplateReplaceFillRule),
            };
        }
        /// <summary>
        /// The getter always returns 780 by 600, so assigned sizes are never read back from this
        /// property.
        /// </summary>
        protected override Size FormSize { get => new Size(780, 600); set => base.FormSize = value; }
    }
}
