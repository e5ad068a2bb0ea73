/*
 * Visitor yielding a T for a plan, a room, or a placeable with its place.
 */
using Prisarix.ObjectLib.Spatial.Db;
using Prisarix.ObjectLib.Spatial.Model;

namespace Prisarix.ObjectLib.Spatial.Plans;

public interface IPlanKeyVisitor<out T>
{
    T Base(DbSpatialPlan plan);
    T Room(DbSpatialRoom room);
    T Place(IPlaceable placeable, DbSpatialPlace place);
}
