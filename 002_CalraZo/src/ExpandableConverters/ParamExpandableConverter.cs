using System.ComponentModel;
using CalraZo.Base.Attributes;

namespace ExpandableConverters
{
    /// <summary>
    /// Lets a parameter object appear as an expandable node in the property grid.
    /// </summary>
    internal class ParamExpandableConverter : ExpandableObjectConverter
    {
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// The collection returned here decides which child rows appear under the node.
        /// </summary>
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            var properties = TypeDescriptor.GetProperties(value, attributes, false).Cast<PropertyDescriptor>()
                .OrderBy(p => (p.Attributes[typeof(PropertyOrderAttribute)] as PropertyOrderAttribute)?.Order ?? int.MaxValue)
                .ToArray();
            return new PropertyDescriptorCollection(properties, true);
        }
    }
}
