/*
 * Reports string as a supported source and destination type for conversion. Every other type is
 * answered by the base TypeConverter.
 */
using System;
using System.ComponentModel;

namespace Prisarix.Acad.Converters
{
    public class UgoTypeConverter: TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
            {
                return true;
            }

            // Non-string types fall back to the default TypeConverter answer.
            return base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }
    }
}
