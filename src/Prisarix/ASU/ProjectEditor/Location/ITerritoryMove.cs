using Prisarix.ObjectLib.Spatial;

namespace Prisarix.ASU.ProjectEditor.Location;

/// <summary>
/// Привязка корпуса к территории.
/// </summary>
public interface ITerritoryMove
{
    /// <summary>
    /// Были ли изменения.
    /// </summary>
    bool Changes(RowRef? territory);

    /// <summary>
    /// Привязывает корпус к территории.
    /// </summary>
    bool To(RowRef? territory);
}
