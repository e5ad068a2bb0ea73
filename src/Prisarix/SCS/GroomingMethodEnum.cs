using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;

namespace Prisarix.SCS;

/// <summary>
/// Pairs each value with its display text.
/// </summary>
[Enum(new object[]
{
    GroomingMethodEnum.NOT_SET, PlatformLocalizationDictionary.NotSet,
    GroomingMethodEnum.PUE, WireCommonLocalizationDictionary.Pue
})]
public enum GroomingMethodEnum
{
    // NOT_SET is value 0 and therefore the default.
    NOT_SET,
    PUE,

    // Members the callers name beyond the ones above.
    Groom3D
}
