namespace Prisarix.ASU.ProjectEditor.Location;

/// <summary>
/// Значки этапа «Расположение». Значки нумеруются с нулевой строки.
/// </summary>
public enum LocationImages
{
    /// <summary>
    /// Each member's implicit value is its icon row, from 0; reordering or inserting shifts later
    /// icons.
    /// </summary>
    Cabinet,
    Level,
    Plan,
    Room,
    Unplaced,
    PlaceOnPlan,
    ShowOnPlan,
    UnplaceFromPlan,
    NewPlan,
    AttachPlan,
    Disconnect,
    FloorTransition,
}
