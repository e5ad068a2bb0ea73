using Prisarix.Reflection;

namespace Prisarix.ObjectLib.WireCommon.Db.DbFider
{
    /// <summary>
    /// The stored values are not phase counts. THREE is 2, so take the count from the label, not
    /// from a cast.
    /// </summary>
    [EnumAttribute(PhaseCountEnum.ONE, "1", PhaseCountEnum.THREE, "3")]
    public enum PhaseCountEnum
    {
        ONE = 1,
        THREE = 2
    }
}
