/*
 * Control port types with explicit numeric values. The Enum attribute gives display text only to
 * MORE_42, LOW and SPARKLE_SAFE.
 */
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;

namespace Prisarix.SCS;

[Enum(new object[]
{
    ElControlPortTypeEnum.MORE_42, WireCommonLocalizationDictionary.More42V,
    ElControlPortTypeEnum.LOW, WireCommonLocalizationDictionary.LowVoltage,
    ElControlPortTypeEnum.SPARKLE_SAFE, WireCommonLocalizationDictionary.SparkleSafe
})]
public enum ElControlPortTypeEnum
{
    // The values are set by hand and leave out 2, so LOW is 1 and SPARKLE_SAFE is 3. Stored
    // numbers stay fixed if members are reordered.
    MORE_42 = 0,
    LOW = 1,
    SPARKLE_SAFE = 3,

    // Members the callers name beyond the ones above.
    SignalPs = 4,
    SignalTsn = 5,
    Sparkle = 6
}
