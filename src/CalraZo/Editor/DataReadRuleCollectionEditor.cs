/*
 * Lets the user add only the data read rules in the array below to a rule list, and opens the
 * dialog at a fixed 900 by 800.
 */
using CalraZo.Editor.ExtendCollectionEditors;
using System.Drawing;

namespace CalraZo.Editor
{
    /// <summary>
    /// Offers the Excel extraction rules; the document-level variant belongs to
    /// DataReadDocRuleCollectionEditor.
    /// </summary>
    public class DataReadRuleCollectionEditor : ExtendCollectionEditor
    {
        public DataReadRuleCollectionEditor(Type type) : base(type)
        {
        }

        protected override Type[] CreateNewItemTypes()
        {
            // The array mixes the Excel extraction rules from DataExtractRules with two rules from
            // Core.Rules itself, the formula and order column rules. Adding a type here makes it a
            // choice when adding an entry.
            return new Type[]
            {
                typeof(Core.Rules.DataExtractRules.TextValueRule),
                typeof(Core.Rules.DataExtractRules.DigitValueRule),
                typeof(Core.Rules.DataExtractRules.MultiValueDataRule),
                typeof(Core.Rules.DataExtractRules.FileNameConstantRule),
                typeof(Core.Rules.DataExtractRules.SheetNameConstantRule),
                typeof(Core.Rules.FormulaDataRule),
                typeof(Core.Rules.OrderColumnRule),
            };
        }
        /// <summary>
        /// The getter ignores any set value and builds a new 900 by 800 size on every read.
        /// </summary>
        protected override Size FormSize { get => new Size(900, 800); set => base.FormSize = value; }
    }
}
