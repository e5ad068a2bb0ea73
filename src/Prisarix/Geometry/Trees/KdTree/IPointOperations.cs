/*
 * Abstracts squared distance and per-axis coordinate access for an arbitrary point type T.
 */
using Prisarix.Geometry.Objects;
using JetBrains.Annotations;

namespace Prisarix.Geometry.Trees.KdTree
{
    public interface IPointOperations<in T>
    {
        [Pure]
        double SquareDistanceBetween(T first, T second);

        [Pure]
        double GetCoordinate(T point, Axis axis);
    }
}
