/*
 * Exposes the project's HeatingSettings, loaded and saved by the ProjectSettingsService base,
 * through the IHtSettingService, IAcsoSettings and IDefaultFloorHeightProvider interfaces. Each
 * member forwards to Settings or to a base method.
 */
using JetBrains.Annotations;
using Prisarix.CAE;
using Prisarix.CAE.SettingsAddIns;
using Prisarix.Platform;
using Prisarix.Studio.Core;
using Prisarix.Utils;

namespace Prisarix.Piping.Common.Module;

[Component]
public sealed class HtSettingService : ProjectSettingsService<HeatingSettings>, IHtSettingService, IAcsoSettings, IDefaultFloorHeightProvider
{
    public HtSettingService([NotNull] IDirectories directories) : base(directories)
    {
    }

    /// <summary>
    /// Returns the same Settings object, typed as the interface.
    /// </summary>
    IHeatingSettings IHtSettingService.Settings => Settings;

    public bool UseFixtureInAcson => Settings.UseFixtureInAcson;

    /// <summary>
    /// Both accessors forward to Settings, so writes change the settings object directly.
    /// </summary>
    public double DefaultFloorHeight
    {
        get => Settings.DefaultFloorHeight;
        set => Settings.DefaultFloorHeight = value;
    }

    void IHtSettingService.LoadSettings(string projectPath, string fileName) => LoadSettings(projectPath, fileName);

    void IHtSettingService.Save() => Save();
}
