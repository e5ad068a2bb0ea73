using System.Collections.Immutable;

namespace Prisarix.ASU.ProjectEditor.Shell.Checks;

/// <summary>
/// Поиск ошибок проекта.
/// </summary>
public interface IFaultFinder
{
    /// <summary>
    /// Ошибки, найденные проверкой <paramref name="check"/>.
    /// </summary>
    ImmutableArray<ProjectFault> Find(ProjectCheck check);

    /// <summary>
    /// Строки, найденные поиском.
    /// </summary>
    ImmutableArray<FaultRow> FindBySearches();
}
