using System;
using System.Globalization;
using System.Windows.Data;
using Prisarix.Platform.Localization;

namespace Prisarix.CAE.Project.DwgDocument.AddNewPlan.Converters
{
    /// <summary>
    /// Shows a localization key (a member of a localization dictionary) as its text in the current
    /// language; the form's captions are bound to their keys through it.
    /// </summary>
    internal sealed class LocalizedTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is Enum key ? LocalizationManager.Localize(key) : value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
