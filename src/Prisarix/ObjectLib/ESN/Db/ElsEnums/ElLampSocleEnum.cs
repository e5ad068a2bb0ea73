using Prisarix.Reflection;

namespace Prisarix.ObjectLib.ESN.Db.ElsEnums
{
    /// <summary>
    /// Цоколь лампы. Каждая подпись — обозначение цоколя.
    /// </summary>
    [EnumAttribute(ElLampSocleEnum.SOCLE_NO, "-",
        ElLampSocleEnum.SOCLE_G5, "G5",
        ElLampSocleEnum.SOCLE_G13, "G13",
        ElLampSocleEnum.SOCLE_2G13, "2G13",
        ElLampSocleEnum.SOCLE_Fa6, "Fa6",
        ElLampSocleEnum.SOCLE_W4_3, "W4.3")]
    public enum ElLampSocleEnum
    {
        /// <summary>
        /// Цоколь не задан
        /// </summary>
        SOCLE_NO,
        SOCLE_G5,
        SOCLE_G13,
        SOCLE_2G13,
        SOCLE_Fa6,
        SOCLE_W4_3
    }
}
