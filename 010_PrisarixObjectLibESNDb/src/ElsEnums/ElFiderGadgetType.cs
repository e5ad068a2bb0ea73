using Prisarix.Reflection;
using Prisarix.ObjectLib.ESN.Db.Localization;

namespace Prisarix.ObjectLib.ESN.Db.ElsEnums
{
    /// <summary>
    /// Тип устройства (фидер/гаджет)
    /// </summary>
    [EnumAttribute(ElFiderGadgetType.POWER, ElsLocalizationDictionary.СиловыеЦепи,
        ElFiderGadgetType.MEASURE, ElsLocalizationDictionary.ИзмерениеИУчет,
        ElFiderGadgetType.CONTROL, ElsLocalizationDictionary.ЦепиУправления)]
    public enum ElFiderGadgetType
    {
        /// <summary>
        /// These are plain codes, not bit flags. CONTROL (0x03) equals POWER | MEASURE numerically,
        /// so combining the values would be ambiguous.
        /// </summary>
        POWER = 0x01,
        MEASURE = 0x02,
        CONTROL = 0x03
    }
}
