using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;

namespace Prisarix.SCS;

/// <summary>
/// Pairs each value with its display text. METRE is value 0 and therefore the default.
/// </summary>
[Enum(new object[]
{
    CableMeasureUnit.METRE, WireCommonLocalizationDictionary.Metre,
    CableMeasureUnit.COIL, WireCommonLocalizationDictionary.Coil
})]
public enum CableMeasureUnit
{
    METRE,
    COIL,

    // Members the callers name beyond the ones above.
    Meter = METRE,

    // Both metres and coils.
    Both = 2,
}
