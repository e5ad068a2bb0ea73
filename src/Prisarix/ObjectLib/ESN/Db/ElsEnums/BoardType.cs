using Prisarix.Reflection;
using Prisarix.ObjectLib.ESN.Db.Localization;

namespace Prisarix.ObjectLib.ESN.Db.ElsEnums
{
    /// <summary>
    /// Типы щитов
    /// </summary>
    [EnumAttribute(BoardType.UNIVERSAL, ElsLocalizationDictionary.Универсальный,
        BoardType.MODULAR, ElsLocalizationDictionary.Модульный, BoardType.CABLE_BAY, ElsLocalizationDictionary.КабельныйОтсек)]
    public enum BoardType
    {
        /// <summary>
        /// Универсальный
        /// </summary>
        UNIVERSAL,

        /// <summary>
        /// Модульный
        /// </summary>
        MODULAR,

        /// <summary>
        /// Кабельный отсек
        /// </summary>
        CABLE_BAY,

        // Members the callers name beyond the ones above.
        BYPASS,
        DISTRIBUTION_BOARD,
        MULTIFUNCTIONAL_COMPLEX_CASE
    }
}
