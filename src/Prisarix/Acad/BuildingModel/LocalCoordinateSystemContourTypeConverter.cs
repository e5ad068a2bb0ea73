/*
 * Turns a contour into display text for property grids, accepting either the contour itself or an
 * ObjectTypeDescriptor that wraps it. Only conversion to string is handled here; other destination
 * types go to the base TypeConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using Prisarix.Reflection;
using Prisarix.Acad.Ifaces.Contours;
using static Prisarix.Common.Guard.ThrowIf;

namespace Prisarix.Acad.BuildingModel
{
    public sealed class LocalCoordinateSystemContourTypeConverter : TypeConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            Argument.IsNull(destinationType, nameof(destinationType));

            var instance = value as ILocalCoordinateSystemContour;

            if (instance == null)
            {
                var descriptor = value as ObjectTypeDescriptor;

                if (descriptor != null)
                    instance = descriptor.ItemObject.Object as ILocalCoordinateSystemContour;
            }

            if (destinationType == typeof(string))
            {
                if (instance == null)
                    return string.Empty;

                // If the property's converter is a LocalCoordinateSystemContourValuesProvider,
                // that provider formats the name. Otherwise the helper's full display name is
                // used.
                var provider = context?.PropertyDescriptor?.Converter as LocalCoordinateSystemContourValuesProvider;

                if (provider == null)
                    return LocalCoordinateSystemContourDisplayHelper.GetDisplayName(instance);

                return provider.GetDisplayName(instance);
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
