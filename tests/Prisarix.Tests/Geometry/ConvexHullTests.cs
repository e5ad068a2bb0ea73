using System;
using System.Linq;
using Prisarix.Geometry.Algorithms.ConvexHull;
using Prisarix.Geometry.Objects;
using Xunit;

namespace Prisarix.Tests.Geometry
{
    /// <summary>
    /// Prisarix.Geometry's convex hull (Graham scan) and its area: the hull starts at the lowest point (the leftmost of equally low
    /// ones) and goes counter-clockwise; points inside, on an edge (collinear) or repeated are left off; the area is
    /// the same whatever the input order. Fewer than three points, or points all on one line, are refused.
    /// </summary>
    public sealed class ConvexHullTests
    {
        private static Point2D P(double x, double y) => new Point2D(x, y);

        [Fact]
        public void The_hull_keeps_only_the_corners_counter_clockwise_from_the_lowest_point()
        {
            var points = new[]
            {
                P(2, 1), P(4, 0), P(0, 0), P(4, 3), P(0, 3), // corners and an inside point
                P(2, 0), P(4, 1.5), P(0, 1), P(1, 3),        // on the edges
                P(4, 3), P(4, 0),                            // repeated corners
                P(3, 2.9), P(0.1, 0.1),
            };
            var algorithm = new GrahamScanAlgorithm();

            var hull = new ConvexHull(points, algorithm);
            Assert.Equal(new[] { P(0, 0), P(4, 0), P(4, 3), P(0, 3) }, hull.Points);
            Assert.Equal(12, hull.CalculateArea().GetValueInM2().Value, 9);

            // Input order does not matter; a triangle with a negative-coordinate apex.
            var reversed = new ConvexHull(points.Reverse().ToArray(), algorithm);
            Assert.Equal(hull.Points, reversed.Points);
            var triangle = new ConvexHull(new[] { P(0, -2), P(3, 1), P(-3, 1), P(0, 0) }, algorithm);
            Assert.Equal(new[] { P(0, -2), P(3, 1), P(-3, 1) }, triangle.Points);
            Assert.Equal(9, triangle.CalculateArea().GetValueInM2().Value, 9);

            Assert.Throws<ArgumentException>(() => new ConvexHull(new[] { P(0, 0), P(1, 1) }, algorithm));
            Assert.Throws<InvalidOperationException>(() => new ConvexHull(new[] { P(0, 0), P(1, 1), P(2, 2), P(3, 3) }, algorithm));
            Assert.Throws<InvalidOperationException>(() => new ConvexHull(new[] { P(1, 1), P(1, 1), P(1, 1) }, algorithm));
        }

        [Fact]
        public void A_repeated_lowest_point_is_listed_once()
        {
            var hull = new ConvexHull(new[] { P(0, 0), P(4, 0), P(4, 3), P(0, 3), P(0, 0) }, new GrahamScanAlgorithm());

            Assert.Equal(new[] { P(0, 0), P(4, 0), P(4, 3), P(0, 3) }, hull.Points);
        }
    }
}
