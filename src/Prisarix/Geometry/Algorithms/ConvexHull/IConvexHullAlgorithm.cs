/*
 * Contract for algorithms turning a point collection into an ordered convex hull.
 */
using System.Collections.Generic;
using Prisarix.Geometry.Objects;

namespace Prisarix.Geometry.Algorithms.ConvexHull
{
    public interface IConvexHullAlgorithm
    {
        IReadOnlyList<Point2D> Scan(IReadOnlyCollection<Point2D> pointHashSet);
    }
}
