/*
 * Converts an OPS device to its Marking as a string, with "-" for a null marking and for values
 * that are not devices.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using Prisarix.CAE;
using Prisarix.Reflection;

namespace Prisarix.OPS.Interfaces.OpsDeviceShells
{
    public sealed class OpsDeviceToStringConverter : TypeConverter
    {
        #region Methods

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // A wrapped descriptor is unwrapped before the type check, so this branch returns a
            // string whatever destination type is requested.
            if (value is ObjectTypeDescriptor descriptor)
            {
                return (descriptor.Object as IOpsDevice)?.Marking ?? "-";
            }

            if (destinationType == typeof(string))
            {
                return (value as IOpsDevice)?.Marking ?? "-";
            }

            throw new NotSupportedException();
        }

        #endregion
    }
}
