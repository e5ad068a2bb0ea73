using System;
using System.Globalization;
using System.Windows.Data;

namespace Prisarix.ASU.ProjectEditor.Arrangement;

/// <summary>
/// Связывает переключатель режимов со значением режима: переключатель включен,
/// когда значение равно параметру, и наоборот.
/// </summary>
public sealed class ArrangementModeConverter : IValueConverter
{
    /// <summary>Единственный экземпляр.</summary>
    public static ArrangementModeConverter Instance { get; } = new();

    /// <summary>
    /// Equals handles a null value or parameter, so an unset mode leaves every radio button off.
    /// </summary>
    public object Convert(object value, Type targetType, object? parameter, CultureInfo culture)
        => Equals(value, parameter);

    /// <summary>
    /// Only a button being checked writes back its parameter; unchecking returns DoNothing so the
    /// other button's value is not overwritten.
    /// </summary>
    public object ConvertBack(object value, Type targetType, object? parameter, CultureInfo culture)
        => value is true && parameter is not null ? parameter : Binding.DoNothing;
}
