using Prisarix.Reflection;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.CAE.Model.Localization;

namespace Prisarix.ObjectLib.ESN.Db.ElsEnums
{
    /// <summary>
    /// Типы комплектующих для освещения
    /// </summary>
    [EnumAttribute(ElLightUtilityTypeEnum.GRID, ElsLocalizationDictionary.Решетки,
        ElLightUtilityTypeEnum.BLIND, ElsLocalizationDictionary.Шторки,
        ElLightUtilityTypeEnum.FILTER, ElsLocalizationDictionary.Светофильтры,
        ElLightUtilityTypeEnum.PICTOGRAM, ElsLocalizationDictionary.Пиктограммы,
        ElLightUtilityTypeEnum.STARTER, ElsLocalizationDictionary.Стартеры,
        ElLightUtilityTypeEnum.PRA, ElsLocalizationDictionary.ПРА,
        ElLightUtilityTypeEnum.OTHER, CaeModelLocalizationDictionary.Другое)]
    public enum ElLightUtilityTypeEnum
    {
        /// <summary>
        /// Решетки
        /// </summary>
        GRID,
        /// <summary>
        /// Шторки
        /// </summary>
        BLIND,
        /// <summary>
        /// Светофильтры
        /// </summary>
        FILTER,
        /// <summary>
        /// Пиктограммы
        /// </summary>
        PICTOGRAM,
        /// <summary>
        /// Стартеры
        /// </summary>
        STARTER,
        /// <summary>
        /// ПРА
        /// </summary>
        PRA,
        /// <summary>
        /// Другое
        /// </summary>
        OTHER = 100
    }
}
