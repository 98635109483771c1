using CalraZo.Editor.ExtendCollectionEditors;
using System.Drawing;

namespace CalraZo.Editor
{
    /// <summary>
    /// Offers the Word table rules, the document-level types, not the Excel rules used by
    /// DataReadRuleCollectionEditor.
    /// </summary>
    public class DataReadDocRuleCollectionEditor : ExtendCollectionEditor
    {
        public DataReadDocRuleCollectionEditor(Type type) : base(type)
        {
        }

        protected override Type[] CreateNewItemTypes()
        {
            return new Type[]
            {
                typeof(Core.Rules.DocDataExtractRules.TableTextValueRule),
                typeof(Core.Rules.DocDataExtractRules.TableDigitValueRule),
                typeof(Core.Rules.DocDataExtractRules.TableMultiValueDataRule),
            };
        }
        /// <summary>
        /// The getter always returns 900 by 800, so assigned sizes are never read back from this
        /// property.
        /// </summary>
        protected override Size FormSize { get => new Size(900, 800); set => base.FormSize = value; }
    }
}
