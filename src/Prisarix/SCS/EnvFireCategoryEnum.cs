/*
 * Fire hazard categories P1 to P3 plus a not-fire value, each with display text. FireB,
 * NotNormalized and Unknown have no entry in the Enum attribute.
 */
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.EnumUtils;
using Prisarix.Reflection;

namespace Prisarix.SCS;

[Enum(new object[]
{
    EnvFireCategoryEnum.Not_fire, WireCommonLocalizationDictionary.NotFireHazardous,
    EnvFireCategoryEnum.Fire_P1, WireCommonLocalizationDictionary.FireP1,
    EnvFireCategoryEnum.Fire_P2, WireCommonLocalizationDictionary.FireP2,
    EnvFireCategoryEnum.Fire_P2a, WireCommonLocalizationDictionary.FireP2a,
    EnvFireCategoryEnum.Fire_P3, WireCommonLocalizationDictionary.FireP3
})]
public enum EnvFireCategoryEnum
{
    // Fire_P1 is 0 and therefore the default, while Not_fire is 4 and shown as "-". An unset field
    // reads as Fire_P1.
    Fire_P1,
    Fire_P2,
    Fire_P2a,
    Fire_P3,
    [DocEnumDisplayName(NewName = "-")]
    Not_fire,

    // Members the callers name beyond the ones above.
    FireB,
    NotNormalized,
    Unknown
}
