/*
 * Converts a nullable bool to Visibility for one-way bindings. Null counts as true, so the element
 * stays visible unless the value is explicitly false. Converting back is not supported.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Prisarix.Data.Forms.WPF;

public sealed class BoolShowSearchToVisibilityConverter : IValueConverter
{
    public static readonly BoolShowSearchToVisibilityConverter Instance = new();

    public object Convert(object? value, Type targetType, object parameter, CultureInfo culture)
    {
        // For example, null gives Visible, true gives Visible and false gives Collapsed. Any other
        // non-null value fails the bool cast.
        return value == null || (bool)value ? Visibility.Visible : Visibility.Collapsed;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
