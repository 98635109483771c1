/*
 * String converter that offers the entries of _choices as a closed dropdown list, falling back to
 * an empty list when _choices is null.
 */
using System.ComponentModel;

namespace ChoiceConverters
{
    internal class ChoiceListConverter : StringConverter
    {
        private string[] _choices;
        public ChoiceListConverter()
        {
        }
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            // Exclusive, so the grid offers the list without free-text entry.
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new StandardValuesCollection(_choices ?? new string[0]);
        }
    }
}
