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
        /// The codes run 1 to 6 in listing order and are not pole counts: PC_3P is 4, and 0 matches
        /// no member.
        /// </summary>
        PC_1P = 0x01,
        PC_1PN = 0x02,
        PC_2P = 0x03,
        PC_3P = 0x04,
        PC_3PN = 0x05,
        PC_4P = 0x06
    }
}
