/*
 * Whether the parts of a straight tray segment are counted per meter or per segment.
 */
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGutterConfig
{
    [Enum(DbGcStrightSegmentComplectType.METER, WireCommonLocalizationDictionary.НаМетр,
        DbGcStrightSegmentComplectType.SEGMENT, WireCommonLocalizationDictionary.НаСегмент)]
    public enum DbGcStrightSegmentComplectType
    {
        METER = 0,
        /// <summary>
        /// SEGMENT takes the value 1 implicitly, after METER = 0; Meter and SegLength are aliases
        /// of these two.
        /// </summary>
        SEGMENT,

        // Members the callers name beyond the ones above.
        Meter = METER,
        SegLength = SEGMENT,
    }
}
