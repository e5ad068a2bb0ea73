using Prisarix.Reflection;
using Prisarix.ObjectLib.ESN.Db.Localization;

namespace Prisarix.ObjectLib.ESN.Db.ElsEnums
{
    /// <summary>
    /// Способ установки
    /// </summary>
    [EnumAttribute(ElInstallationType.InsideShell, ElsLocalizationDictionary.ВнутрьШкафа,
        ElInstallationType.ToFacade, ElsLocalizationDictionary.НаФасад, ElInstallationType.OnApparatus, ElsLocalizationDictionary.НаАппарат)]
    public enum ElInstallationType
    {
        /// <summary>
        /// Внутрь шкафа
        /// </summary>
        InsideShell = 0x01,
        /// <summary>
        /// На фасад
        /// </summary>
        ToFacade = 0x02,
        /// <summary>
        /// На аппарат
        /// </summary>
        OnApparatus = 0x03
    }
}
