/*
 * Where an altitude label sits: none, right, left, plain or plain back. EnumValue gives each
 * member a localized name, and NONE is 0, so it is the default.
 */
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;

namespace Prisarix.SCS;

public enum AltitudePositionType
{
    [EnumValue(PlatformLocalizationDictionary.None)]
    NONE,
    [EnumValue(WireCommonLocalizationDictionary.AltitudeRight)]
    RIGHT,
    [EnumValue(WireCommonLocalizationDictionary.AltitudeLeft)]
    LEFT,
    [EnumValue(WireCommonLocalizationDictionary.AltitudePlain)]
    PLAIN,
    [EnumValue(WireCommonLocalizationDictionary.AltitudePlainBack)]
    PLAIN_BACK
}
