/*
 * Turns a nullable boolean validity flag into the visibility of an error marker. True hides the
 * marker with Hidden, so its layout space is kept; false or null shows it. Converting back throws.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Prisarix.CAE.Project.DwgDocument.AddNewPlan.Converters
{
    internal sealed class ErrorFlagVisibilityConverter : IValueConverter
    {
        /// <inheritdoc />
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (bool?)value is true ? Visibility.Hidden : Visibility.Visible;
        }

        /// <inheritdoc />
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
