/*
 * Static access point for system colors, read from a provider that SetColors installs. Until a
 * provider is set, the text colors fall back to CwColor.None (opaque black) and the window color
 * to white. Setting again replaces the provider.
 */
using Prisarix.Utils;

namespace Prisarix
{
    public static class CwSystemColors
    {
        private static IPrisarixSystemColors _PrisarixSystemColors;

        public static void SetColors(IPrisarixSystemColors PrisarixSystemColors)
        {
            Guard.ThrowIf.Argument.IsNull(PrisarixSystemColors, nameof(PrisarixSystemColors));
            _PrisarixSystemColors = PrisarixSystemColors;
        }

        // ReSharper disable IdentifierTypo
        public static CwColor ControlTextBrushColor => _PrisarixSystemColors?.ControlTextBrushColor ?? CwColor.None;

        public static CwColor WindowTextColor => _PrisarixSystemColors?.WindowTextColor ?? CwColor.None;

        public static CwColor ControlTextColor => _PrisarixSystemColors?.ControlTextColor ?? CwColor.None;

        public static CwColor WindowColor => _PrisarixSystemColors?.WindowColor ?? CwColors.White;
        // ReSharper restore IdentifierTypo
    }
}
