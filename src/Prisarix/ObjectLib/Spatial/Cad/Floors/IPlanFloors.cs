namespace Prisarix.ObjectLib.Spatial.Cad.Floors;

using Prisarix.ObjectLib.Spatial.Plans;

/// <summary>
/// The floor of the spatial model that a plan sheet shows.
/// </summary>
public interface IPlanFloors
{
    /// <summary>
    /// Null when the sheet shows no floor.
    /// </summary>
    PlanFloor? Of(int paperId);
}
