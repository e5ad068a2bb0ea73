using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Prisarix.Reflection;

namespace Prisarix.Design
{
    /// <summary>
    /// Converter of an enumeration whose values carry display texts (see <see cref="EnumManager"/>):
    /// values are shown and typed as those texts, and the grid offers the values in their
    /// declared order.
    /// </summary>
    public class EnumTypeConverter : EnumConverter
    {
        private static readonly HashSet<Type> _registeredTypes = new HashSet<Type>();

        public EnumTypeConverter(Type type)
            : base(type)
        {
        }

        /// <summary>
        /// Makes this converter the one that <see cref="TypeDescriptor"/> gives for
        /// <paramref name="type"/>, so grids and tables show its values as texts. Registering a type
        /// again changes nothing.
        /// </summary>
        public static void AddConverterToType(Type type)
        {
            if (type == null || !type.IsEnum)
            {
                return;
            }

            lock (_registeredTypes)
            {
                if (!_registeredTypes.Add(type))
                {
                    return;
                }
            }

            TypeDescriptor.AddAttributes(type, new TypeConverterAttribute(typeof(EnumTypeConverter)));
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value != null && EnumType.IsInstanceOfType(value))
            {
                return EnumManager.GetStringValue(EnumType, value);
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string text)
            {
                // The display text first; the member name as the plain enum converter reads it else.
                var enumValue = EnumManager.GetValueForString(EnumType, text);
                if (enumValue != null)
                {
                    return enumValue;
                }
            }

            return base.ConvertFrom(context, culture, value);
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            var values = EnumManager.GetEnumManager(EnumType).Values.Select(item => (object)item.Value).ToArray();
            return values.Length == 0 ? base.GetStandardValues(context) : new StandardValuesCollection(values);
        }
    }
}
