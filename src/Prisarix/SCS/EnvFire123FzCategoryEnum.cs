/*
 * Fire hazard classes as a separate set from EnvFireCategoryEnum: a not-fire value and classes 0,
 * 1, 2, 20, 21 and 22, each paired with display text by the Enum attribute.
 */
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.EnumUtils;
using Prisarix.Reflection;

namespace Prisarix.SCS;

[Enum(new object[]
{
    EnvFire123FzCategoryEnum.Not_fire, WireCommonLocalizationDictionary.NotHazardous,
    EnvFire123FzCategoryEnum.Fire_Class0, WireCommonLocalizationDictionary.FireClass0,
    EnvFire123FzCategoryEnum.Fire_Class1, WireCommonLocalizationDictionary.FireClass1,
    EnvFire123FzCategoryEnum.Fire_Class2, WireCommonLocalizationDictionary.FireClass2,
    EnvFire123FzCategoryEnum.Fire_Class20, WireCommonLocalizationDictionary.FireClass20,
    EnvFire123FzCategoryEnum.Fire_Class21, WireCommonLocalizationDictionary.FireClass21,
    EnvFire123FzCategoryEnum.Fire_Class22, WireCommonLocalizationDictionary.FireClass22
})]
public enum EnvFire123FzCategoryEnum
{
    // Not_fire is declared first, so it is 0 and the default, and it is shown as "-". The numbers
    // come from declaration order, not from the class names: Fire_Class20 is 4, not 20.
    [DocEnumDisplayName(NewName = "-")]
    Not_fire,
    Fire_Class0,
    Fire_Class1,
    Fire_Class2,
    Fire_Class20,
    Fire_Class21,
    Fire_Class22
}
