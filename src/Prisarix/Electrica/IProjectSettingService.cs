/*
 * Project settings service. It tracks whether a project is open and its file name, exposes the
 * project, GXL, cable mark, cable and cable groom containers, and creates, loads or saves the
 * project settings.
 */
using Prisarix.CAE;
using Prisarix.ModuleBase;

namespace Prisarix.Electrica
{
    public interface IProjectSettingService : ICwComponent, IElCableAddLengthService, IElSettingsProvider
    {
        bool IsProjectOpened { get; set; }
        string FileName { get; set; }
        ProjectSettingsContainer ProjectSettings { get; }
        GxlContainer GxlContainer { get; }
        CableMarkSettingsContainer CableMarkSettings { get; }
        CableSettingsContainerNew CableSettings { get; }
        CableGroomSettingsContainer CableGroomSettings { get; }
        void CreateProjectSettings();
        void LoadProjectSettings();
        void SaveProjectSettings();
    }
}
