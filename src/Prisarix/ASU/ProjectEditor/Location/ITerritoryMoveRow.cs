using Prisarix.ASU.ProjectEditor.Shell;

namespace Prisarix.ASU.ProjectEditor.Location;

/// <summary>
/// Строка в дереве, которую можно привязать к территории.
/// </summary>
public interface ITerritoryMoveRow : IProjectRow
{
    /// <summary>
    /// Привязка выбранных строк.
    /// </summary>
    ITerritoryMove TerritoryMove { get; }
}
