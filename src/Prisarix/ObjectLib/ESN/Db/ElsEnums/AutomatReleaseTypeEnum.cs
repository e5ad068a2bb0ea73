/*
 * Circuit-breaker release types, each paired in the enum attribute with a label showing its trip
 * range as multiples of In.
 */
using Prisarix.Reflection;

namespace Prisarix.ObjectLib.ESN.Db.ElsEnums
{
    /// <summary>
    /// Типы расцепителей автоматов
    /// </summary>
    [EnumAttribute(AutomatReleaseTypeEnum.TYPE_A, "A (2-3In)",
        AutomatReleaseTypeEnum.TYPE_B, "B (3-5In)",
        AutomatReleaseTypeEnum.TYPE_C, "C (5-10In)",
        AutomatReleaseTypeEnum.TYPE_D, "D (10-20In)",
        AutomatReleaseTypeEnum.TYPE_Z, "Z (4In)",
        AutomatReleaseTypeEnum.TYPE_L, "L (8In)",
        AutomatReleaseTypeEnum.TYPE_K, "K (12In)")]
    public enum AutomatReleaseTypeEnum
    {
        /// <summary>
        /// Values are implicit, so TYPE_A is 0 and TYPE_K is 6, and reordering changes each
        /// member's number.
        /// </summary>
        TYPE_A, TYPE_B, TYPE_C, TYPE_D, TYPE_Z, TYPE_L, TYPE_K
    }
}
