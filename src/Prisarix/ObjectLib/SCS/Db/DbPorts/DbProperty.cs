/*
 * Defines two enums for cabling-system port settings. Each enum carries an EnumAttribute whose
 * object array alternates an enum value with a localized label. Only the first members get a label
 * in that array, and some later members are aliases that share a value with an earlier one.
 */
using Prisarix.Kit;
using Prisarix.Platform;
using Prisarix.Reflection;
using static Prisarix.ObjectLib.SCS.Db.Localization.ObjectLibScsLocalizationDictionary;


namespace Prisarix.ObjectLib.SCS.Db.DbPorts
{
    [EnumAttribute(new object[] { ScsPortPourposeEnum.SCS, PlatformLocalizationDictionary.Служебный, ScsPortPourposeEnum.LAN, ЛВС, ScsPortPourposeEnum.PHONE, Телефония })]
    public enum ScsPortPourposeEnum
    {
        // Only values 0 to 2 appear in the attribute's label list, and Scs below compares equal to
        // this member.
        SCS = 0,
        LAN = 1,
        PHONE = 2,

        // Members the callers name beyond the ones above.
        DistributedCrossWp = 3,
        LAN_ONLY = 4,
        PHONE_ONLY = 5,
        Scs = SCS,
    }
    [EnumAttribute(new object[] { ScsPortUsingEnum.USE_LAN, УчитыватьВЛВС, ScsPortUsingEnum.USE_PHONE, УчитыватьВТелефонии })]
    public enum ScsPortUsingEnum
    {
        // LAN below aliases this value, so it is equal to USE_LAN. Satelliteurk sits at 3, and no
        // member takes 2.
        USE_LAN = 0,
        USE_PHONE = 1,

        // Members the callers name beyond the ones above.
        LAN = USE_LAN,
        Satelliteurk = 3,
    }

}
