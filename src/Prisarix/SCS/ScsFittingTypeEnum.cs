/*
 * Fitting kinds with explicit values 0 to 4, each tagged through EnumValue with a localization
 * entry.
 */
using Prisarix.Reflection;

namespace Prisarix.SCS
{
    public enum ScsFittingTypeEnum
    {
        /// <summary>
        /// NONE is 0, so an unset field reads as no fitting; its text comes from
        /// PlatformLocalizationDictionary, not the wire dictionary.
        /// </summary>
        [EnumValue(Prisarix.PlatformLocalizationDictionary.LocalizeCommon_00004_None)]
        NONE = 0,

        [EnumValue(Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.FittingAngle)]
        ANGLE = 1,

        [EnumValue(Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.TrFittingTypeTriple)]
        TRIPLE = 2,

        [EnumValue(Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.FittingCrossing)]
        CROSS = 3,

        [EnumValue(Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.FittingAnotherType)]
        CUSTOM = 4
    }
}
