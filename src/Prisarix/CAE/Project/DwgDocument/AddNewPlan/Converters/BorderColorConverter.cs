/*
 * Maps a nullable boolean binding to a border brush: true gives dark gray, while false or null
 * gives red. Converting back is not supported.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace Prisarix.CAE.Project.DwgDocument.AddNewPlan.Converters
{
    internal sealed class BorderColorConverter : IValueConverter
    {
        /// <inheritdoc />
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The unboxing cast throws InvalidCastException for any value that is neither a bool
            // nor null.
            return (bool?)value is true ? Brushes.DarkGray : Brushes.Red;
        }

        /// <inheritdoc />
        public object ConvertBack(
            object value,
            Type targetType,
            object parameter,
            CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
