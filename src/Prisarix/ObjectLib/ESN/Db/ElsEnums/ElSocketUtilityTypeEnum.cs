using Prisarix.Reflection;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.CAE.Model.Localization;
using Prisarix.ObjectLib.WireCommon.Db.Localization;

namespace Prisarix.ObjectLib.ESN.Db.ElsEnums
{
    /// <summary>
    /// Типы комплектующих для розеток
    /// </summary>
    [EnumAttribute(ElSocketUtilityTypeEnum.INSTALL_CASE, ElsLocalizationDictionary.УстановочныеКоробки,
        ElSocketUtilityTypeEnum.SUPPORT, WireCommonLocalizationDictionary.УстановочныеПодрозетники,
        ElSocketUtilityTypeEnum.FRAME, WireCommonLocalizationDictionary.Рамки,
        ElSocketUtilityTypeEnum.OTHER, CaeModelLocalizationDictionary.Другое)]
    public enum ElSocketUtilityTypeEnum
    {
        /// <summary>
        /// Установочные коробки
        /// </summary>
        INSTALL_CASE,
        /// <summary>
        /// Подрозетники
        /// </summary>
        SUPPORT,
        /// <summary>
        /// Рамки
        /// </summary>
        FRAME,
        /// <summary>
        /// Другое
        /// </summary>
        OTHER = 100
    }
}
