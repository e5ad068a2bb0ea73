using System.Collections.Immutable;
using Prisarix.Acad;
using Prisarix.ASU.Core.ProjectModel.Cables;

namespace Prisarix.ASU.AddIn.Cables;

/// <summary>
/// Кабели
/// </summary>
public interface IAsuProjectCables
{
    /// <summary>
    /// Разводка сети
    /// </summary>
    CableRoutes Lay(IAcadNet net);

    /// <summary>
    /// Взять отображаемые кабели
    /// </summary>
    ImmutableArray<GlobalId> TakeShown();

    /// <summary>
    /// Забыть
    /// </summary>
    void Forget();
}
