using Prisarix.ASU.Core.ProjectModel.Marking;

namespace Prisarix.ASU.Core.ProjectModel.Settings;

/// <summary>
/// Настройки модели проекта: настройки проекта (<see cref="IProjectSettings"/>)
/// и настройки надписей (<see cref="IMarkingSettings"/>).
/// </summary>
/// <param name="Project">Настройки проекта.</param>
/// <param name="Marking">Настройки надписей.</param>
public readonly record struct ModelSettings(
    IProjectSettings Project,
    IMarkingSettings Marking)
{
    /// <summary>
    /// Настройки по умолчанию: <see cref="DefaultProjectSettings.Instance"/>
    /// и <see cref="DefaultMarkingSettings.Instance"/>.
    /// </summary>
    public static ModelSettings Default => new(
        DefaultProjectSettings.Instance,
        DefaultMarkingSettings.Instance);
}
