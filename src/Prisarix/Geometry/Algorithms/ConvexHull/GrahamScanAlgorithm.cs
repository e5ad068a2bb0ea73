/*
 * Computes the convex hull of a planar point set with the Graham scan. Scan copies the input,
 * picks the lowest point as pivot, removes points coinciding with it, and passes the rest to
 * SortByAngleValue. That method orders them by the pseudo-angle from CalculateAngleValue and keeps
 * one point per direction. Scan then walks the sorted points with a list used as a stack, popping
 * tops that GetDirectionOfRotation rejects before pushing each new point, so the returned list
 * starts at the pivot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Extensions;
using Prisarix.Geometry.Objects;
using static Guard.ThrowIf;

namespace Prisarix.Geometry.Algorithms.ConvexHull
{
    /// <summary>
    /// Graham scan algorithm - a method of computing the convex hull of a finite set of points in the plane with time complexity O(n log n).
    /// <see cref="https://en.wikipedia.org/wiki/Graham_scan"/>
    /// </summary>
    [JetBrains.Annotations.PublicAPI]
    public sealed class GrahamScanAlgorithm: IConvexHullAlgorithm
    {
        /// <summary>
        /// Throws for fewer than three input points, and again when fewer than two directions
        /// remain around the pivot; e.g. (0,0),(1,0),(2,0) leaves only (2,0).
        /// </summary>
        [JetBrains.Annotations.Pure]
        public IReadOnlyList<Point2D> Scan(IReadOnlyCollection<Point2D> pointsCollection)
        {
            Argument.IsNull(pointsCollection, nameof(pointsCollection));

            if (pointsCollection.Count < 3)
            {
                throw new InvalidOperationException("The contour must consist of at least 3 points");
            }

            // A new list, so RemoveAll below leaves the caller's collection untouched.
            var points = pointsCollection.ToList();

            var lowestPoint = GetLowestPoint(points);
            // Removes every point coinciding with the lowest one, so none of them reaches the
            // angle sort.
            points.RemoveAll(p => (Math.Abs(p.X - lowestPoint.X) + Math.Abs(p.Y - lowestPoint.Y)).IsZero(0.00001));

            var sortedAnglePoints = SortByAngleValue(lowestPoint, points);

            if (sortedAnglePoints.Count < 2)
            {
                throw new InvalidOperationException("Failed to calculate convex hull");
            }

            // The pivot and the first two directions seed the stack, which is why the loop starts
            // at index 2.
            List<Point2D> stack = new List<Point2D>
            {
                lowestPoint, sortedAnglePoints[0], sortedAnglePoints[1]
            };

            for (int i = 2; i < sortedAnglePoints.Count; i++)
            {
                // Pops while the cross product is zero or positive, so collinear tops go as well
                // as wrong-way turns; Count > 1 means the pivot at index 0 is never popped.
                while (stack.Count > 1 && GetDirectionOfRotation(sortedAnglePoints[i], stack[stack.Count - 1], stack[stack.Count - 2]) >= 0)
                {
                    stack.RemoveAt(stack.Count - 1);
                }

                stack.Add(sortedAnglePoints[i]);
            }

            return stack;
        }

        private static List<Point2D> SortByAngleValue(Point2D lowestPoint, List<Point2D> points)
        {
            // The comparer never returns 0, so the set keeps every pair, even equal angle and
            // distance.
            var set = new SortedSet<PointAnglePair>(new PointAnglePair.Comparer(lowestPoint));

            for (int i = 0; i < points.Count; i++)
            {
                var point = points[i];
                var angleValue = CalculateAngleValue(lowestPoint, point);

                set.Add(new PointAnglePair(point, angleValue));
            }

            var result = new List<Point2D>(points.Count);

            // Starting at MinValue lets the first pair always be kept.
            double lastAngleValue = double.MinValue;
            foreach (PointAnglePair pair in set)
            {
                // Among points with equal pseudo-angle only the first is kept; the comparer puts
                // the farthest first, so nearer collinear points are dropped.
                if (!pair.AngleValue.EqualsWithEpsilon(lastAngleValue))
                {
                    lastAngleValue = pair.AngleValue;
                    result.Add(pair.Point);
                }
            }

            return result;
        }

        /// <summary>
        /// Pseudo-angle of other seen from self: dy / (|dx| + |dy|), shifted by quadrant so it
        /// rises from 0 on +X through +Y, -X and -Y towards 4, without trigonometry. E.g. (1,1)
        /// gives 0.5, (0,1) gives 1, (-1,1) gives 2 - 0.5 = 1.5, (-1,0) gives 2, (0,-1) gives 4 - 1
        /// = 3.
        /// </summary>
        [JetBrains.Annotations.Pure]
        private static double CalculateAngleValue(Point2D self, Point2D other)
        {
            double dx = other.X - self.X;
            double dy = other.Y - self.Y;

            const double epsilon = 0.00001;

            double absSum = Math.Abs(dx) + Math.Abs(dy);

            double result = absSum.IsZero(epsilon) ? 40 : dy / absSum;

            if (dx < 0)
            {
                return 2 - result;
            }
            else if (dy < 0)
            {
                return 4 + result;
            }
            else
            {
                return result;
            }
        }

        /// <summary>
        /// Smallest Y wins; Y values equal within epsilon are broken by the smaller X.
        /// </summary>
        private static Point2D GetLowestPoint(List<Point2D> points)
        {
            var lowestPoint = points[0];

            for (int i = 0; i < points.Count; i++)
            {
                var point = points[i];

                if (point.Y < lowestPoint.Y || (point.Y.EqualsWithEpsilon(lowestPoint.Y) && point.X < lowestPoint.X))
                {
                    lowestPoint = point;
                }
            }

            return lowestPoint;
        }

        /// <summary>
        /// Cross product of (sortedPoint − nextToTop) and (top − nextToTop); its sign tells which
        /// side of the line from nextToTop to sortedPoint the top lies on, and zero means
        /// collinear.
        /// </summary>
        private static double GetDirectionOfRotation(Point2D sortedPoint, Point2D top, Point2D nextToTop)
        {
            var v1 = sortedPoint.ToVector();
            var v2 = top.ToVector();
            var v3 = nextToTop.ToVector();

            var v4 = v1 - v3;
            var v5 = v2 - v3;

            return v4.CrossProduct(v5);
        }

        /// <summary>
        /// Carries each point with its pseudo-angle so the comparer doesn't recompute it.
        /// </summary>
        private readonly struct PointAnglePair
        {
            public readonly double AngleValue;
            public readonly Point2D Point;

            public PointAnglePair(Point2D point, double angleValue)
            {
                Point = point;
                AngleValue = angleValue;
            }

            public readonly struct Comparer: IComparer<PointAnglePair>
            {
                private readonly Vector2D _lowestPointVector;

                public Comparer(Point2D lowestPoint)
                {
                    _lowestPointVector = lowestPoint.ToVector();
                }

                public int Compare(PointAnglePair x, PointAnglePair y)
                {
                    var angleValue1 = x.AngleValue;
                    var angleValue2 = y.AngleValue;

                    if (angleValue1 < angleValue2)
                    {
                        return -1;
                    }
                    else if (angleValue1 > angleValue2)
                    {
                        return 1;
                    }
                    else
                    {
                        var lengthToPoint1 = (x.Point.ToVector() - _lowestPointVector).Length();
                        var lengthToPoint2 = (y.Point.ToVector() - _lowestPointVector).Length();

                        // On equal angle the point farther from the pivot sorts first, which the
                        // dedupe in SortByAngleValue needs to keep the outermost point.
                        return lengthToPoint2 < lengthToPoint1 ? -1 : 1;
                    }
                }
            }
        }
    }
}
