/*
 * Declares heating settings that load from a project path and file name and can be saved.
 */
using Prisarix.CAE.SettingsAddIns;

namespace Prisarix.Piping.Common.Module
{
    public interface IHtSettingService : IAcsoSettings, IDefaultFloorHeightProvider
    {
        void LoadSettings(string projectPath, string fileName);

        void Save();

        IHeatingSettings Settings { get; }
    }
}
