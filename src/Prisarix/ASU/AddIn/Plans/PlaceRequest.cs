/*
 * Describes a placement of spatial keys on one paper, built by ByPoints or InRoom, which pick one
 * of two private subclasses. RunOn passes the same keys and paper id to the matching IPlanCommands
 * method and returns its int result: Place for ByPoints, PlaceInRoom for InRoom.
 */
using Prisarix.ObjectLib.Spatial;
using Prisarix.ObjectLib.Spatial.Cad.Commands;
using System.Collections.Immutable;
namespace Prisarix.ASU.AddIn.Plans;
public abstract record PlaceRequest(
    ImmutableArray<SpatialKey> Keys,
    int PaperId)
{
    public static PlaceRequest ByPoints(
        ImmutableArray<SpatialKey> keys,
        int paperId) => new PointsRequest(keys, paperId);

    public static PlaceRequest InRoom(
        ImmutableArray<SpatialKey> keys,
        int paperId) => new RoomRequest(keys, paperId);

    public abstract int RunOn(IPlanCommands plans);

    private sealed record PointsRequest(
        ImmutableArray<SpatialKey> Keys,
        int PaperId) : PlaceRequest(
        Keys,
        PaperId)
    {
        public override int RunOn(IPlanCommands plans)
        {
            // A null command target throws before any placement starts.
            Guard.ThrowIf.Argument.IsNull(plans);
            return plans.Place(Keys, PaperId);
        }
    }

    private sealed record RoomRequest(
        ImmutableArray<SpatialKey> Keys,
        int PaperId) : PlaceRequest(
        Keys,
        PaperId)
    {
        public override int RunOn(IPlanCommands plans)
        {
            Guard.ThrowIf.Argument.IsNull(plans);
            return plans.PlaceInRoom(Keys, PaperId);
        }
    }
}
