/*
 * String converter that presents _values as a fixed dropdown list in a property grid, returning an
 * empty list while _values is null.
 */
using System.ComponentModel;

namespace StringConverters
{
    internal class FixedListConverter : StringConverter
    {
        private readonly string[] _values;
        public FixedListConverter()
        {
        }
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // A new collection is built on each call, so nothing is cached between requests.
            return new StandardValuesCollection(_values ?? new string[0]);
        }
    }
}
