/*
 * Lets WPF bindings show a radiator connection preview by turning a RadiatorFillingConfig into an
 * image source through RadiatorFillingImageBuilder, always without the Maevski tap. Converting
 * back is not supported.
 */
namespace Prisarix.Heating.Nets.GUI
{
    using Prisarix.Heating.Nets.Radiators;
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Windows.Data;
    using Prisarix.Utils;

    public sealed class RadiatorFillingToImageConverter : IValueConverter
    {
        [NotNull]
        public static readonly RadiatorFillingToImageConverter Instance = new RadiatorFillingToImageConverter();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any other value, including null, gives a null image instead of an exception.
            if (!(value is RadiatorFillingConfig radiatorFilling))
            {
                return null;
            }

            var img = RadiatorFillingImageBuilder.GetImage(radiatorFilling, false);

            return img?.ToImageSource();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
