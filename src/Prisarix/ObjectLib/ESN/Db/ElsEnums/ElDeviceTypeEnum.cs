using Prisarix.Reflection;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db.Localization;

namespace Prisarix.ObjectLib.ESN.Db.ElsEnums
{
    /// <summary>
    /// Типы устройства
    /// </summary>
    [EnumAttribute(ElDeviceTypeEnum.STARTER, ElsLocalizationDictionary.Starter,
        ElDeviceTypeEnum.CONTACTOR, ElsLocalizationDictionary.Contactor,
        ElDeviceTypeEnum.RELAY, WireCommonLocalizationDictionary.Реле)]
    public enum ElDeviceTypeEnum
    {
        /// <summary>
        /// Starter
        /// </summary>
        STARTER,
        /// <summary>
        /// Contactor
        /// </summary>
        CONTACTOR,
        /// <summary>
        /// Реле
        /// </summary>
        RELAY,

        // Members the callers name beyond the ones above.
        Elleds,
        Safe,
        Automatic,
        DeviceOfControl
    }
}
