using System.Collections.Immutable;
using Prisarix.Acad.Interop.Dto;
using Prisarix.ObjectLib.Spatial.Model;

namespace Prisarix.ObjectLib.Spatial.Cad.Rooms;

/// <summary>
/// Turns the segments of a contour found in the drawing into the outline points of a room.
/// </summary>
public interface IRoomBounds
{
    ImmutableArray<PlanPoint> Outline(ImmutableArray<ContourSegment> segments);
}
