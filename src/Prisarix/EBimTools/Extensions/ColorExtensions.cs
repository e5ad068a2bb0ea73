using Prisarix.EBimSerializer.Serialize;
using Prisarix.Utils;

namespace Prisarix.EBimTools.Extensions;

/// <summary>
/// Расширения.
/// </summary>
public static class ColorExtensions
{
    /// <summary>
    /// Преобразовать в цвет EBim.
    /// </summary>
    /// <param name="color"> Цвет. </param>
    public static Color ToRBimColor(this CwColor color)
    {
        // Alpha 0..255 becomes a 0..100 percentage and is inverted, so opaque 255 gives 0 and
        // fully transparent 0 gives 100; 128 gives 100 - 50 = 50.
        var c = 100 - (int)(color.A * 100 / 255d);
        return new Color(color.R, color.G, color.B, c);
    }
}
