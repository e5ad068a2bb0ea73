/*
 * Two ways of choosing breaker characteristics, each paired with a localized label in the enum
 * attribute.
 */
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.Reflection;

namespace Prisarix.ObjectLib.ESN.Db.ElsEnums
{
    /// <summary>
    /// Типы параметров выбора характеристик автомата
    /// </summary>
    [EnumAttribute(AutomatValuesChoiceType.BY_SEPARATE, ElsLocalizationDictionary.Раздельно,
            AutomatValuesChoiceType.BY_COMMUTATION_TABLE, ElsLocalizationDictionary.ПоСпискуКоммут_Характеристик)]
    public enum AutomatValuesChoiceType
    {
        /// <summary>
        /// Numbering starts at 1, so a default 0 matches no member.
        /// </summary>
        BY_SEPARATE = 0x01,
        BY_COMMUTATION_TABLE = 0x02
    }
}
