using Prisarix.Reflection;
using Prisarix.ObjectLib.ESN.Db.Localization;

namespace Prisarix.ObjectLib.ESN.Db.ElsEnums
{
    /// <summary>
    /// Типы пускателей
    /// </summary>
    [EnumAttribute(ElStarterTypeEnum.REVERSE, ElsLocalizationDictionary.Реверсивный,
        ElStarterTypeEnum.NOT_REVERSE, ElsLocalizationDictionary.Нереверсивный,
        ElStarterTypeEnum.TRIANGLE_STAR, ElsLocalizationDictionary.Звезда_треугольник)]
    public enum ElStarterTypeEnum
    {
        /// <summary>
        /// Values are implicit by position, so REVERSE is 0 and is the default. Reordering the
        /// members changes the number of each one.
        /// </summary>
        REVERSE,
        NOT_REVERSE,
        TRIANGLE_STAR,

        // Members the callers name beyond the ones above.
        Hand,
        KMT,
        Power
    }
}
