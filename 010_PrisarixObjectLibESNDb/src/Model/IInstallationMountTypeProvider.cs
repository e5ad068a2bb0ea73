using Prisarix.ObjectLib.ESN.Db.ElsEnums;

namespace Prisarix.ObjectLib.ESN.Db.Model
{
    /// <summary>
    /// Способ установки аппарата вместе со способом его монтажа: по ним решается, задаётся ли тип
    /// монтажной рейки (только для аппарата внутри оболочки на рейке или на рейке либо плате).
    /// </summary>
    public interface IInstallationMountTypeProvider
    {
        ElInstallationType InstallationType { get; }

        ElControlRegisterDeviceMountType MountType { get; }
    }
}
