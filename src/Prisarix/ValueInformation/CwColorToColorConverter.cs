/*
 * Converts a CwColor from a bound property into a WPF Color for the target, and a WPF Color back
 * again; both directions go through CwColorConverter.Convert, and the one shared Instance serves
 * every binding.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using Prisarix.Utils;

namespace Prisarix.ValueInformation
{
    /// <summary>
    /// Привязка свойства-цвета <see cref="CwColor"/> к элементу, который показывает цвет WPF
    /// (<see cref="Color"/>), в обе стороны.
    /// </summary>
    public sealed class CwColorToColorConverter : IValueConverter
    {
        public static CwColorToColorConverter Instance { get; } = new CwColorToColorConverter();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            switch (value)
            {
                case CwColor color:
                    return CwColorConverter.Convert(color);
                // A System.Drawing.Color source is also accepted and copied channel by channel
                // with its alpha, so A 128, R 255, G 0, B 0 becomes a half-transparent WPF red.
                case System.Drawing.Color drawingColor:
                    return Color.FromArgb(drawingColor.A, drawingColor.R, drawingColor.G, drawingColor.B);
                default:
                    // Any other value, null included, is passed through unchanged rather than
                    // failing the binding.
                    return value;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is Color color)
            {
                return CwColorConverter.Convert(color);
            }

            // Anything that is not a WPF Color, null included, is handed back as it came.
            return value;
        }
    }
}
