/*
 * Turns a Point3d into a Position3D by reading X, Y and Z as metres, so a point (1, 2, 3) becomes
 * coordinates of 1 m, 2 m and 3 m.
 */
using Prisarix.Geometry.Objects;
using Prisarix.ValueObjects.Common;
using Prisarix.Utils.Point3d;

namespace Prisarix.EBimSerializer.Serialize.Extensions
{
    public static class Point3dExtensions
    {
        public static Position3D ToPosition (this Point3d point)
        {
            return new Position3D (Coordinate.FromM (point.X), Coordinate.FromM (point.Y), Coordinate.FromM (point.Z));
        }
    }
}
