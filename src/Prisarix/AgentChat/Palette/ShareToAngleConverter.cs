using System.Globalization;
using Avalonia.Data.Converters;

namespace Prisarix.AgentChat.Palette;

/// <summary>
/// Turns a share into the sweep angle, in degrees, of the pie segment that stands for it.
/// </summary>
internal sealed class ShareToAngleConverter : IValueConverter
{
    public static ShareToAngleConverter Instance { get; } = new();

    /// <summary>
    /// Share is a fraction of the whole: 0.25 gives 90 degrees. Anything other than a double gives
    /// an empty segment.
    /// </summary>
    public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        => value is double share ? share * 360 : 0.0;

    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
        => throw new NotSupportedException();
}
