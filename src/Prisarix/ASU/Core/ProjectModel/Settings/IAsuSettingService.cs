namespace Prisarix.ASU.Core.ProjectModel.Settings;

/// <summary>
/// The settings of the open ASU project: read from the project's files and written back to them.
/// </summary>
public interface IAsuSettingService
{
    /// <summary>The settings the project model works with.</summary>
    ModelSettings Settings { get; }

    /// <summary>Reads the settings of the project at <paramref name="projectPath"/>.</summary>
    void Load(string projectPath);

    /// <summary>Writes the settings back to the project.</summary>
    void Save();
}
