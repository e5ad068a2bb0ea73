/*
 * Holds an axis-aligned rectangle as its Max and Min corners, which never change after
 * construction. The corners come either from two given corners, checked for order, or from the
 * extremes of a point list found in one pass. Size, center, containment and border tests all read
 * only these two corners.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Extensions;
using JetBrains.Annotations;

namespace Prisarix.Geometry.Objects
{
    [PublicAPI]
    public sealed class BoundingBox2D
    {
        /// <summary>
        /// Arguments come as max then min. Equal coordinates are allowed, so a zero-width box is
        /// valid.
        /// </summary>
        public BoundingBox2D(
            Point2D max,
            Point2D min
        )
        {
            if (min.X > max.X
                || min.Y > max.Y
            )
            {
                throw new ArgumentException("Min greater then max");
            }

            Max = max;
            Min = min;
        }

        public BoundingBox2D(
            IList<Point2D> points
        )
        {
            Guard.ThrowIf.Argument.IsNullOrEmpty(points, nameof(points));

            var (max, min) = CalculateCornerPoints(points);

            Max = max;
            Min = min;
        }

        [PublicAPI]
        public Point2D Min { get; }

        [PublicAPI]
        public Point2D Max { get; }

        public double XSize => Math.Abs(Max.X - Min.X);

        public double YSize => Math.Abs(Max.Y - Min.Y);

        /// <summary>
        /// Midpoint of the two corners; for example, Max (4, 6) and Min (0, 2) give (2, 4).
        /// </summary>
        public Point2D Center => ((Max.ToVector() + Min.ToVector()) * 0.5).ToPoint();

        private static Tuple<Point2D, Point2D> CalculateCornerPoints(
            IList<Point2D> points
        )
        {
            // Seeds the extremes with the first point, so no sentinel values are needed. For
            // example, points (1, 5) and (3, 2) give Max (3, 5) and Min (1, 2).
            var first = points.First();
            var maxX = first.X;
            var minX = maxX;
            var maxY = first.Y;
            var minY = maxY;

            foreach (var point in points)
            {
                maxX = Math.Max(maxX, point.X);
                minX = Math.Min(minX, point.X);

                maxY = Math.Max(maxY, point.Y);
                minY = Math.Min(minY, point.Y);
            }

            return new Tuple<Point2D, Point2D>(new Point2D(maxX, maxY), new Point2D(minX, minY));
        }

        public bool IsInside(Point2D point)
        {
            return point.X.InInterval(Min.X, Max.X) && point.Y.InInterval(Min.Y, Max.Y);
        }

        public bool IsOnBorder(Point2D point)
        {
            // Each test looks at one coordinate only, so a point counts when its X or Y lies
            // within epsilon of an edge value, whatever the other coordinate is.
            return point.X.EqualsWithEpsilon(Max.X)
                   || point.X.EqualsWithEpsilon(Min.X)
                   || point.Y.EqualsWithEpsilon(Max.Y)
                   || point.Y.EqualsWithEpsilon(Min.Y);
        }
    }
}
