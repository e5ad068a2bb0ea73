using Prisarix.ObjectLib.ESN.Db.ElsEnums;

namespace Prisarix.ObjectLib.ESN.Db.Model
{
    /// <summary>
    /// Способ установки аппарата вместе со способом его монтажа: по ним решается, задаётся ли тип
    /// монтажной рейки (только для аппарата внутри оболочки на рейке или на рейке либо плате).
    /// Both properties are the ones of <see cref="IInstallationTypeProvider"/> and
    /// <see cref="IMountTypeProvider"/>, so a type that offers all three has one of each.
    /// </summary>
    public interface IInstallationMountTypeProvider : IInstallationTypeProvider, IMountTypeProvider
    {
    }
}
