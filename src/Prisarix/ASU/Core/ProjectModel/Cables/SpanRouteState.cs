namespace Prisarix.ASU.Core.ProjectModel.Cables;

/// <summary>
/// What routing a cable span along the plans' traces came to.
/// </summary>
public enum SpanRouteState
{
    /// <summary>The span is routed along the traces.</summary>
    Routed = 0,
    /// <summary>An end of the span is not placed on a plan.</summary>
    NotPlaced = 1,
    /// <summary>The plan has no traces.</summary>
    NoTraces = 2,
    /// <summary>An end is not joined to the traces.</summary>
    NotJoined = 3,
    /// <summary>The traces hold no path between the ends.</summary>
    NoPath = 4,
    /// <summary>An end has no sign on the plan.</summary>
    NoSign = 5,
    /// <summary>An end stands in no place of a plan.</summary>
    Unplaced = 6,
    /// <summary>An end is stuck: it cannot leave its place.</summary>
    Stuck = 7,
    /// <summary>The ends stand in different buildings.</summary>
    OnDifferentBuildings = 8,
    /// <summary>No route is found.</summary>
    NoRoute = 9,
    /// <summary>The length is counted.</summary>
    Counted = 10,
}
