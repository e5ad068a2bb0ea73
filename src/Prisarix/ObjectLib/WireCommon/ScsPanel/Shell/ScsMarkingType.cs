using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;

namespace Prisarix.ObjectLib.WireCommon.ScsPanel.Shell;

/// <summary>
/// Pairs each value with its display text. Keep this list in step with the members.
/// </summary>
[Enum(new object[]
{
    ScsMarkingType.UpDown, WireCommonLocalizationDictionary.MarkingUpDown,
    ScsMarkingType.DownUp, WireCommonLocalizationDictionary.MarkingDownUp
})]
public enum ScsMarkingType
{
    // UpDown is value 0 and therefore the default.
    UpDown,
    DownUp,

    // Members the callers name beyond the ones above.
    IEC60297,
}
