namespace Prisarix.ASU.Core.ProjectModel.Cables;

/// <summary>
/// Where the length of a cable span comes from, or why it has none.
/// </summary>
public enum CableSpanState
{
    /// <summary>The length is not counted yet.</summary>
    NotCounted = 0,
    /// <summary>Only the length set by hand counts.</summary>
    ManualOnly = 1,
    /// <summary>The length is estimated, not routed.</summary>
    Estimated = 2,
    /// <summary>The length is routed along the traces.</summary>
    Routed = 3,
    /// <summary>An end of the span is not placed on a plan.</summary>
    NotPlaced = 4,
    /// <summary>The plan has no traces.</summary>
    NoTraces = 5,
    /// <summary>An end is not joined to the traces.</summary>
    NotJoined = 6,
    /// <summary>The traces hold no path between the ends.</summary>
    NoPath = 7,
    /// <summary>No path is found.</summary>
    PathNotFound = 8,
    /// <summary>An end is not on a plan.</summary>
    NotOnPlan = 9,
    /// <summary>An end is not docked to a trace.</summary>
    NotDocked = 10,
    /// <summary>The length is not computed.</summary>
    NotComputed = 11,
    /// <summary>There are no routes.</summary>
    NoRoutes = 12,
    /// <summary>The span is done.</summary>
    Done = 13,
    /// <summary>The length is computed.</summary>
    Computed = 14,
}
