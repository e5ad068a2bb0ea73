/*
 * Measures text width through the CAD font manager, with a rough estimate as a fallback.
 */
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Utils;

namespace Prisarix.ASU.AddIn.Reports;

public static class TextWidths
{
    public static double WidthOf(this ICwCadFontManager fontManager, string text, string style, double height)
    {
        Guard.ThrowIf.Argument.IsNull(fontManager);
        Guard.ThrowIf.Argument.IsNull(text);
        Guard.ThrowIf.Argument.IsNull(style);
        fontManager.GetTextSize(out _, out double width, text, style, height);
        // A non-positive measured width falls back to length times height, so 4 characters at
        // height 2.5 give 10.
        return width > 0 ? width : text.Length * height;
    }
}
