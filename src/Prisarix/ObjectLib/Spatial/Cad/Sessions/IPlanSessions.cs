using System.Collections.Immutable;
using Prisarix.ObjectLib.Spatial.Capture;
using Prisarix.ObjectLib.Spatial.Model;

namespace Prisarix.ObjectLib.Spatial.Cad.Sessions;

/// <summary>
/// Keeps the plans drawn in the open documents in step with the spatial model, and places objects
/// and rooms on the active plan sheet.
/// </summary>
public interface IPlanSessions
{
    /// <summary>
    /// Paper id of the active sheet when it shows a plan; null otherwise.
    /// </summary>
    int? ActivePlanPaper { get; }

    /// <summary>
    /// Brings the drawn plans in step with the model now.
    /// </summary>
    void Reconcile();

    /// <summary>
    /// Plan sheets that have no floor yet.
    /// </summary>
    ImmutableArray<int> PapersWithoutFloor();

    /// <summary>
    /// Draws the plans again.
    /// </summary>
    void Redraw();

    /// <summary>
    /// Places the object at the sheet point of the active plan; false when that is not possible.
    /// </summary>
    bool PlaceOnActive(Placing placing, PlanPoint sheetPoint);

    /// <summary>
    /// Places the objects in the room at the sheet point of the active plan; the number placed, or
    /// null when there is no room there.
    /// </summary>
    int? PlaceInRoomOnActive(ImmutableArray<Placing> placings, PlanPoint sheetPoint);

    /// <summary>
    /// Adds a room with the outline given in sheet points to the active plan.
    /// </summary>
    bool AddRoomOnActive(ImmutableArray<PlanPoint> sheetVertices);
}
