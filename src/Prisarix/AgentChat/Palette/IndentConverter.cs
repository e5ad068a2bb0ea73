using System.Globalization;
using Avalonia;
using Avalonia.Data.Converters;

namespace Prisarix.AgentChat.Palette;

/// <summary>
/// Turns the depth of a nested tool parameter into the left margin that indents it under its parent.
/// </summary>
internal sealed class IndentConverter : IValueConverter
{
    /// <summary>The width of one level of nesting.</summary>
    private const double Step = 12;

    public static IndentConverter Instance { get; } = new();

    /// <summary>Depth 0 gives no margin, depth 2 a left margin of two steps; anything other than an int gives none.</summary>
    public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        => value is int depth && depth > 0 ? new Thickness(depth * Step, 0, 0, 0) : new Thickness(0);

    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
        => throw new NotSupportedException();
}
