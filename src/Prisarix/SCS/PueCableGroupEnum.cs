/*
 * Numbers cable groups: G_1 to G_17 carry WireCommonLocalizationDictionary entries through
 * EnumValue and take values 1 to 17, and the untagged members continue from 18 to 34.
 */
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;

namespace Prisarix.SCS
{
    public enum PueCableGroupEnum
    {
        /// <summary>
        /// Starting at 1 makes each G_n equal n; no member is 0, so a default value names no
        /// member.
        /// </summary>
        [EnumValue( WireCommonLocalizationDictionary.PueCableGroup1)]
        G_1 = 1,
        [EnumValue( WireCommonLocalizationDictionary.PueCableGroup2)]
        G_2,
        [EnumValue( WireCommonLocalizationDictionary.PueCableGroup3)]
        G_3,
        [EnumValue( WireCommonLocalizationDictionary.PueCableGroup4)]
        G_4,
        [EnumValue( WireCommonLocalizationDictionary.PueCableGroup5)]
        G_5,
        [EnumValue( WireCommonLocalizationDictionary.PueCableGroup6)]
        G_6,
        [EnumValue( WireCommonLocalizationDictionary.PueCableGroup7)]
        G_7,
        [EnumValue( WireCommonLocalizationDictionary.PueCableGroup8)]
        G_8,
        [EnumValue( WireCommonLocalizationDictionary.PueCableGroup9)]
        G_9,
        [EnumValue( WireCommonLocalizationDictionary.PueCableGroup10)]
        G_10,
        [EnumValue( WireCommonLocalizationDictionary.PueCableGroup11)]
        G_11,
        [EnumValue( WireCommonLocalizationDictionary.PueCableGroup12)]
        G_12,
        [EnumValue( WireCommonLocalizationDictionary.PueCableGroup13)]
        G_13,
        [EnumValue( WireCommonLocalizationDictionary.PueCableGroup14)]
        G_14,
        [EnumValue( WireCommonLocalizationDictionary.PueCableGroup15)]
        G_15,
        [EnumValue( WireCommonLocalizationDictionary.PueCableGroup16)]
        G_16,
        [EnumValue( WireCommonLocalizationDictionary.PueCableGroup17)]
        G_17,

        // Members the callers name beyond the ones above.
        CN_LOW = 18,
        /// <summary>
        /// Explicit values continue the sequence after G_17, from CN_LOW at 18 to FPC at 34; none
        /// of these members has an EnumValue tag.
        /// </summary>
        CN_MORE_42 = 19,
        CN_SPARCKLE = 20,
        /// <summary>
        /// Each PW_ name pairs with a _16 variant one value higher, e.g. PW_LT is 21 and PW_LT_16
        /// is 22.
        /// </summary>
        PW_LT = 21,
        PW_LT_16 = 22,
        PW_LT_AL = 23,
        PW_LT_AL_16 = 24,
        PW_LT_RP = 25,
        PW_LT_RP_16 = 26,
        PW_WR = 27,
        PW_WR_16 = 28,
        PW_WR_MS = 29,
        PW_WR_MS_16 = 30,
        PW_WR_RS = 31,
        PW_WR_RS_16 = 32,
        /// <summary>
        /// Unknown is 33, not 0, so an unset field does not read as Unknown.
        /// </summary>
        Unknown = 33,
        // The fire-proof cable group the OPS canal specification keeps apart.
        FPC = 34
    }
}
