/*
 * Shared immutable pens of width 1; setting any of their properties throws.
 */
using Prisarix.Utils;

namespace Prisarix.Studio.Drawing;

public static class DrawPens
{
    public static DrawPen LightGray { get; } = new (CwColors.LightGray, true);
    public static DrawPen Black { get; } = new (CwColors.Black, true);
}
