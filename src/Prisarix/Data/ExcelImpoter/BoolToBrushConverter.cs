/*
 * WPF value converter that maps a boolean to a highlight brush, one way only: true gives
 * orange-red, false or null gives transparent, and converting back throws NotSupportedException.
 */
using System;
using System.Globalization;

using Prisarix.Data.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.Data.ExcelImpoter
{
    using System.Windows.Data;
    using System.Windows.Media;

    public sealed class BoolToBrushConverter : IValueConverter
    {
        public static readonly BoolToBrushConverter Instance = new();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value counts as false; a non-null value that is not a bool makes the cast
            // throw InvalidCastException.
            if (value == null || !(bool)value)
            {
                return Brushes.Transparent;
            }
            else
            {
                return Brushes.OrangeRed;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
