using Prisarix.Reflection;
using Prisarix.ObjectLib.ESN.Db.Localization;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl
{
    /// <summary>
    /// Тип Ki
    /// </summary>
    [EnumAttribute(KiCurveType.Standart, ElsLocalizationDictionary.Стандартный,
        KiCurveType.Personal, ElsLocalizationDictionary.Индивидуальный)]
    public enum KiCurveType
    {
        /// <summary>
        /// Индивидуальный
        /// </summary>
        Personal,

        /// <summary>
        /// Стандартный
        /// </summary>
        Standart,

        // Members the callers name beyond the ones above.
        NonStandart
    }
}
