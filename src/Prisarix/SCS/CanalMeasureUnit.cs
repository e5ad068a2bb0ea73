using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;

namespace Prisarix.SCS;

/// <summary>
/// Pairs each value with its display text. METRE is value 0 and therefore the default.
/// </summary>
[Enum(new object[]
{
    CanalMeasureUnit.METRE, WireCommonLocalizationDictionary.Metre,
    CanalMeasureUnit.PIECE, WireCommonLocalizationDictionary.Piece,
    CanalMeasureUnit.BOX, WireCommonLocalizationDictionary.Box
})]
public enum CanalMeasureUnit
{
    METRE,
    PIECE,
    BOX,

    // Members the callers name beyond the ones above.
    Position,

    // The OPS project settings' default for canal and tray counts.
    YogangFull,
}
