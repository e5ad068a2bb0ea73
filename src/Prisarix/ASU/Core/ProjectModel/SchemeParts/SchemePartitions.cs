namespace Prisarix.ASU.Core.ProjectModel.SchemeParts;

/// <summary>
/// Схемы частей проекта.
/// </summary>
public static class SchemePartitions
{
    /// <summary>
    /// Схемы системной автоматизации — система верхнего уровня.
    /// </summary>
    public static ISchemePartition Automation { get; } =
        new SystemsPartition();
}
