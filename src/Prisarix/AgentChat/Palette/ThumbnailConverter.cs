using System.Globalization;
using Avalonia.Data.Converters;
using Avalonia.Media.Imaging;

namespace Prisarix.AgentChat.Palette;

/// <summary>
/// Turns the encoded thumbnail of a message's image file into the bitmap the message shows, or
/// nothing while there is no thumbnail to show or it cannot be decoded.
/// </summary>
internal sealed class ThumbnailConverter : IValueConverter
{
    public static ThumbnailConverter Instance { get; } = new();

    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        // A default array counts as no thumbnail as well, so IsDefaultOrEmpty is checked before
        // the bytes are read.
        if (value is not System.Collections.Immutable.ImmutableArray<byte> bytes || bytes.IsDefaultOrEmpty)
        {
            return null;
        }
        try
        {
            // Copied into a read-only stream that lives only while the bitmap is decoded.
            using var stream = new MemoryStream(bytes.ToArray(), writable: false);
            return new Bitmap(stream);
        }
        catch (ArgumentException)
        {
            return null;
        }
    }

    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
        => throw new NotSupportedException();
}
