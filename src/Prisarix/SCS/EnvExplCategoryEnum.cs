/*
 * Explosion hazard categories for an environment. The Enum attribute lists Not_explosion first and
 * gives display text to seven members, while ArsenalNotVeryFat, ENV_EXPL_3 and Unknown have no
 * entry.
 */
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.EnumUtils;
using Prisarix.Reflection;

namespace Prisarix.SCS;

[Enum(new object[]
{
    EnvExplCategoryEnum.Not_explosion, WireCommonLocalizationDictionary.NotHazardous,
    EnvExplCategoryEnum.Expl_B1, WireCommonLocalizationDictionary.ExplB1,
    EnvExplCategoryEnum.Expl_B1a, WireCommonLocalizationDictionary.ExplB1a,
    EnvExplCategoryEnum.Expl_B1b, WireCommonLocalizationDictionary.ExplB1b,
    EnvExplCategoryEnum.Expl_B1g, WireCommonLocalizationDictionary.ExplB1g,
    EnvExplCategoryEnum.Expl_B2, WireCommonLocalizationDictionary.ExplB2,
    EnvExplCategoryEnum.Expl_B2a, WireCommonLocalizationDictionary.ExplB2a
})]
public enum EnvExplCategoryEnum
{
    // Declaration order sets the numbers, so Expl_B1 is 0 and the default, while Not_explosion is
    // 6. An unset field therefore reads as Expl_B1, and DocEnumDisplayName shows Not_explosion as
    // "-".
    Expl_B1,
    Expl_B1a,
    Expl_B1b,
    Expl_B1g,
    Expl_B2,
    Expl_B2a,
    [DocEnumDisplayName(NewName = "-")]
    Not_explosion,

    // Members the callers name beyond the ones above.
    ArsenalNotVeryFat,
    ENV_EXPL_3,
    Unknown
}
