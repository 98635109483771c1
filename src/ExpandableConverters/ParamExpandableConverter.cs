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
            // Mono's PropertyGrid loses a category whose name equals a property's display name
            // (e.g. 查询条件); a trailing space keeps the two labels apart without changing the text.
            var categories = new HashSet<string>(properties.Select(p => p.Category));
            properties = properties.Select(p => categories.Contains(p.DisplayName)
                ? TypeDescriptor.CreateProperty(p.ComponentType, p, new DisplayNameAttribute(p.DisplayName + " ")) : p).ToArray();
            return new PropertyDescriptorCollection(properties, true);
        }
    }
}
