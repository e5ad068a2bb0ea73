/*
 * Pole configurations. Only the first six, 1P to 4P, are paired with display labels in the enum
 * attribute.
 */
using Prisarix.Reflection;

namespace Prisarix.ObjectLib.ESN.Db.ElsEnums
{
    /// <summary>
    /// Тип параметров полюсности
    /// </summary>
    [EnumAttribute(ElPoleCountEnum.PC_1P, "1P",
        ElPoleCountEnum.PC_1PN, "1P+N",
        ElPoleCountEnum.PC_2P, "2P",
        ElPoleCountEnum.PC_3P, "3P",
        ElPoleCountEnum.PC_3PN, "3P+N",
        ElPoleCountEnum.PC_4P, "4P")]
    public enum ElPoleCountEnum
    {
        /// <summary>
        /// Values start at 1, so 0 names no member, and PC_4P ends the labelled range at 6.
        /// </summary>
        PC_1P = 0x01,
        PC_1PN = 0x02,
        PC_2P = 0x03,
        PC_3P = 0x04,
        PC_3PN = 0x05,
        PC_4P = 0x06,

        // Members the callers name beyond the ones above.
        AllPole = 7,
        /// <summary>
        /// Unlabelled members continue from AllPole at 7 up to P1 at 20.
        /// </summary>
        L1_L2_L3 = 8,
        L1_L2_L3_N = 9,
        L1_L2_L3_N_PE = 10,
        L_N = 11,
        L_N_PE = 12,
        L_PE = 13,
        OnePole = 14,
        PpePole1 = 15,
        PpePole2 = 16,
        TwoPole = 17,
        ZeroOne = 18,
        ZeroPole = 19,
        P1 = 20
    }
}
