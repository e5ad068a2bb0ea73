/*
 * Classifies fider devices. Only POWER, MEASURE and CONTROL get labels in the enum attribute,
 * while the rest carry explicit numbers 4 to 20.
 */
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
        /// Explicit values keep each member's number fixed whatever the declaration order.
        /// </summary>
        POWER = 0x01,
        MEASURE = 0x02,
        CONTROL = 0x03,

        // Members the callers name beyond the ones above.
        Aparat = 4,
        /// <summary>
        /// Numbering continues one step per member from Aparat at 4, ending with AdditionalDevice
        /// at 20.
        /// </summary>
        Automat = 5,
        CONTROL_DEVICE = 6,
        COUNTER = 7,
        CURRENT_MEASURER = 8,
        ControlMeasureDevice = 9,
        DIN = 10,
        Device = 11,
        Disconnector = 12,
        FIDER_DEVICE = 13,
        INFORMATION = 14,
        Milestone = 15,
        NP = 16,
        Panel = 17,
        Transdocer = 18,
        Normal = 19,
        AdditionalDevice = 20
    }
}
