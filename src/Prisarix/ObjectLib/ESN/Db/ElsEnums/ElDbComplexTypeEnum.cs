using Prisarix.Reflection;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.CAE.Model.Localization;

namespace Prisarix.ObjectLib.ESN.Db.ElsEnums
{
    /// <summary>
    /// Типы составных потребителей
    /// </summary>
    [EnumAttribute(ElDbComplexTypeEnum.CONDITION, ElsLocalizationDictionary.Кондиционер, 
        ElDbComplexTypeEnum.REFRIGERATOR, ElsLocalizationDictionary.Холодильник,
        ElDbComplexTypeEnum.PLATE, ElsLocalizationDictionary.ЭлектрическаяПлита,
        ElDbComplexTypeEnum.OTHER, CaeModelLocalizationDictionary.Другое)]
    public enum ElDbComplexTypeEnum
    {
        /// <summary>
        /// Кондиционер
        /// </summary>
        CONDITION,
        /// <summary>
        /// Холодильник
        /// </summary>
        REFRIGERATOR,
        /// <summary>
        /// Электрическая плита
        /// </summary>
        PLATE,
        /// <summary>
        /// Другое
        /// </summary>
        OTHER = 100
    }
}
