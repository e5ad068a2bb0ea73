using Prisarix.Reflection;
using Prisarix.ObjectLib.ESN.Db.Localization;

namespace Prisarix.ObjectLib.ESN.Db.ElsEnums
{
    /// <summary>
    /// Тип вспомогательного устройства фидера
    /// </summary>
    [EnumAttribute(ElFiderUtilityTypeEnum.UTIL_HELP_CONTACT, ElsLocalizationDictionary.ВспомогательныеКонтакты,
        ElFiderUtilityTypeEnum.UTIL_OTHER, "Прочее")]
    public enum ElFiderUtilityTypeEnum
    {
        /// <summary>
        /// Вспомогательные контакты
        /// </summary>
        UTIL_HELP_CONTACT,

        /// <summary>
        /// Прочее устройство
        /// </summary>
        UTIL_OTHER
    }
}
