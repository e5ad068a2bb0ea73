using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;

namespace Prisarix.SCS;

/// <summary>
/// Members are stored by position, so add new ones only at the end.
/// </summary>
public enum AltitudeType
{
    [EnumValue(WireCommonLocalizationDictionary.Levels)]
    LEVELS,
    [EnumValue(WireCommonLocalizationDictionary.Clearance)]
    CLEARANCE,
    [EnumValue(WireCommonLocalizationDictionary.LevelsClearance)]
    LEVELS_CLEARANCE,

    // Members the callers name beyond the ones above.
    LEVEL,
}
