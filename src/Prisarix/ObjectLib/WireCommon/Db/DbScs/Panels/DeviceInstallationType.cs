using Prisarix.Reflection;
using Prisarix.ObjectLib.WireCommon.Db.Localization;

namespace Prisarix.ObjectLib.WireCommon.Db.DbScs.Panels
{
    [Enum(DeviceInstallationType.Desktop, WireCommonLocalizationDictionary.Настольный,
        DeviceInstallationType.Stand, WireCommonLocalizationDictionary.Стоечный)]
    public enum DeviceInstallationType
    {
        /// <summary>
        /// Desktop is 0, so an unset installation type reads as desktop.
        /// </summary>
        Desktop = 0,
        Stand = 1,

        // A stand mounted on a wall; not in the list above, so it is not offered for choice.
        StandOnWall = 2,
    }
}
