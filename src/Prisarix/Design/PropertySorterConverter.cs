using System;
using System.ComponentModel;
using System.Linq;
using Prisarix.Reflection;

namespace Prisarix.Design
{
    /// <summary>
    /// Converter of objects with properties: the property grid expands them and shows their
    /// properties in the order of their <see cref="PropertyOrderAttribute"/> (properties without
    /// one come last), by name within the same order.
    /// </summary>
    public class PropertySorterConverter : ExpandableObjectConverter
    {
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            var properties = TypeDescriptor.GetProperties(value, attributes);
            var names = properties
                .Cast<PropertyDescriptor>()
                .OrderBy(property => (property.Attributes[typeof(PropertyOrderAttribute)] as PropertyOrderAttribute)?.Order ?? int.MaxValue)
                .ThenBy(property => property.Name, StringComparer.Ordinal)
                .Select(property => property.Name)
                .ToArray();
            return properties.Sort(names);
        }
    }
}
