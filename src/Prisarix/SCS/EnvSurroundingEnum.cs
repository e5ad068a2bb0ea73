/*
 * Kinds of surrounding environment: Normal, Moist, Raw, ExRaw, Dusty, Hot and ChemicalActivity.
 * The Enum attribute pairs every member with display text, and Normal is 0, so an unset value
 * reads as Normal.
 */
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;

namespace Prisarix.SCS;

[Enum(new object[]
{
    EnvSurroundingEnum.Normal, WireCommonLocalizationDictionary.EnvNormal,
    EnvSurroundingEnum.Moist, WireCommonLocalizationDictionary.EnvMoist,
    EnvSurroundingEnum.Raw, WireCommonLocalizationDictionary.EnvRaw,
    EnvSurroundingEnum.ExRaw, WireCommonLocalizationDictionary.EnvExRaw,
    EnvSurroundingEnum.Dusty, WireCommonLocalizationDictionary.EnvDusty,
    EnvSurroundingEnum.Hot, WireCommonLocalizationDictionary.EnvHot,
    EnvSurroundingEnum.ChemicalActivity, WireCommonLocalizationDictionary.EnvChemicalActivity
})]
public enum EnvSurroundingEnum
{
    Normal,
    Moist,
    Raw,
    ExRaw,
    Dusty,
    Hot,
    ChemicalActivity
}
