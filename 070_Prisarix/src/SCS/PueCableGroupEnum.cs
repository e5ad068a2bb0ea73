using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;

namespace Prisarix.SCS
{
    /// <summary>
    /// Only G_1 has an explicit number; the rest follow on, so G_17 is 17. The value equals the
    /// group number, and 0 is not a member.
    /// </summary>
    public enum PueCableGroupEnum
    {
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
    }
}
