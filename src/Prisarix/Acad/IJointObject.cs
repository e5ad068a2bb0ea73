/*
 * Dijkstra joint that has a settable 3D position.
 */
using Prisarix.Common.Nets;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad;

public interface IJointObject : IDijkstraJoint
{
    Point3d Position { get; set; }
}
