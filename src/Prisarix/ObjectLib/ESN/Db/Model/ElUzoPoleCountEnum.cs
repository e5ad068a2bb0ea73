/*
 * Enumerates pole-count options; the Enum attribute pairs the first six with display text, and
 * NOT_SET uses the platform's empty-value text.
 */
using Prisarix.Platform.Localization;
using Prisarix.Reflection;

namespace Prisarix.ObjectLib.ESN.Db.Model
{
    [Enum(
        ElUzoPoleCountEnum.NOT_SET, PlatformLocalizationDictionary.Пусто,
        ElUzoPoleCountEnum.PC_1PN, "1P+N",
        ElUzoPoleCountEnum.PC_2P, "2P",
        ElUzoPoleCountEnum.PC_3P, "3P",
        ElUzoPoleCountEnum.PC_3PN, "3P+N",
        ElUzoPoleCountEnum.PC_4P, "4P"
    )]
    public enum ElUzoPoleCountEnum
    {
        /// <summary>
        /// Values start at 1, so the default value 0 matches no named member.
        /// </summary>
        NOT_SET = 1,
        PC_1PN = 2,
        PC_2P = 3,
        PC_3P = 4,
        PC_3PN = 5,
        PC_4P = 6,

        // Members the callers name beyond the ones above.
        P1 = 7,
        P2 = 8,
        P3 = 9,
        P4 = 10,
        P5 = 11,
        P6 = 12
    }
}
