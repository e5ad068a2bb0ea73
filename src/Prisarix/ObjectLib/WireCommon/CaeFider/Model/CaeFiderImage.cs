/*
 * Settable static slots for three image enum values, shared process-wide; each stays null until
 * assigned.
 */
using System;

namespace Prisarix.ObjectLib.WireCommon.CaeFider.Model
{
    public static class CaeFiderImage
    {
        public static Enum AppInImage { get; set; }

        public static Enum AppOutImage { get; set; }

        public static Enum AppSecImage { get; set; }
    }
}
