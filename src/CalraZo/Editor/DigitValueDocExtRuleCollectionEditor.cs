/*
 * Offers the two document table extension rules, number and regex, in a 780 by 600 dialog, smaller
 * than the 900 by 800 most editors here use.
 */
using CalraZo.Editor.ExtendCollectionEditors;
using System.Drawing;

namespace CalraZo.Editor
{
    public class DigitValueDocExtRuleCollectionEditor : ExtendCollectionEditor
    {
        public DigitValueDocExtRuleCollectionEditor(Type type) : base(type)
        {
        }

        protected override Type[] CreateNewItemTypes()
        {
            // The types come from DocDataExtractRules, not DataExtractRules.
            return new Type[]
            {
                typeof(Core.Rules.DocDataExtractRules.TableNumberValueExtRule),
                typeof(Core.Rules.DocDataExtractRules.TableRegexValueExtRule),
            };
        }
        protected override Size FormSize { get => new Size(780, 600); set => base.FormSize = value; }
    }
}
