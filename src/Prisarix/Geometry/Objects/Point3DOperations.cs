/*
 * Adapts Point3D to the k-d tree's IPointOperations contract by forwarding squared-distance and
 * per-axis coordinate requests to Point3D's own members.
 */
using JetBrains.Annotations;
using Prisarix.Geometry.Trees.KdTree;

namespace Prisarix.Geometry.Objects
{
    /// <summary>
    /// Объект с операциями для <see cref="Point3D"/>
    /// </summary>
    [PublicAPI]
    public sealed class Point3DOperations : IPointOperations<Point3D>
    {
        /// <inheritdoc />
        public double SquareDistanceBetween(Point3D first, Point3D second)
        {
            // Squared distance skips the square root, and comparing squared distances gives the
            // same order as comparing true distances.
            return first.DistanceTo2(second);
        }

        /// <inheritdoc />
        public double GetCoordinate(Point3D point, Axis axis)
        {
            return point[axis];
        }
    }
}
