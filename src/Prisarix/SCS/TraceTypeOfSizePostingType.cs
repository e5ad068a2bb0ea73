/*
 * Two enums for vertical dimensions: where the dimension is placed and what it measures, each
 * member tagged through EnumValue with a localization entry.
 */
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;

namespace Prisarix.SCS
{
    public enum VertucalSizePositionType
    {
        /// <summary>
        /// NONE takes implicit 0, so a default value means no position; RIGHT through PLAIN_BACK
        /// follow as 1 to 4.
        /// </summary>
        [EnumValue( Prisarix.PlatformLocalizationDictionary.LocalizeCommon_00004_None)]
        NONE,
        [EnumValue( WireCommonLocalizationDictionary.VerticalSizePositionRight)]
        RIGHT,
        [EnumValue( WireCommonLocalizationDictionary.VerticalSizePositionLeft)]
        LEFT,
        [EnumValue( WireCommonLocalizationDictionary.VerticalSizePositionPlain)]
        PLAIN,
        [EnumValue( WireCommonLocalizationDictionary.VerticalSizePositionPlainBack)]
        PLAIN_BACK
    }

    public enum VertucalSizeType
    {
        /// <summary>
        /// LEVELS is 0 and the default; CLEARANCE is 1 and LEVELS_CLEARANCE is 2.
        /// </summary>
        [EnumValue( WireCommonLocalizationDictionary.VerticalDimensionOffset1)]
        LEVELS,
        [EnumValue( WireCommonLocalizationDictionary.VerticalDimensionOffset2)]
        CLEARANCE,
        [EnumValue( WireCommonLocalizationDictionary.VerticalDimensionOffsetLevelsClearance)]
        LEVELS_CLEARANCE
    }
}
