/*
 * Represents an axis-aligned box in 3D as Max and Min positions, with the same corners also cached
 * as vectors for the center and ray tests. Boxes are immutable: AddBoundingBox returns a new box
 * enclosing both inputs. The default constructor builds an inverted box that serves as a starting
 * value for such unions. Besides size and center, the box answers point containment, the gap
 * distance to another box, projection to a BoundingBox2D and whether a ray hits it. The ray test
 * combines per-axis slab intervals computed by GetInterval.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Extensions;
using Prisarix.ValueObjects.Common;
using JetBrains.Annotations;

namespace Prisarix.Geometry.Objects
{
    [PublicAPI]
    public sealed class BoundingBox3D : IEquatable<BoundingBox3D>
    {
        /// <summary>
        /// Max starts at double.MinValue and Min at double.MaxValue on every axis, so Max lies
        /// below Min. Any real box merged in with AddBoundingBox wins both comparisons, and the
        /// union becomes exactly that box.
        /// </summary>
        public BoundingBox3D()
        {
            Max = new Position3D(
                Coordinate.FromMm(double.MinValue),
                Coordinate.FromMm(double.MinValue),
                Coordinate.FromMm(double.MinValue)
            );

            Min = new Position3D(
                Coordinate.FromMm(double.MaxValue),
                Coordinate.FromMm(double.MaxValue),
                Coordinate.FromMm(double.MaxValue)
            );

            // Each constructor fills the cached vectors only after the corners are set, because
            // Center and HasIntersectWithRay read only the vectors.
            MaxVector = Max.ToVector();
            MinVector = Min.ToVector();
        }

        public BoundingBox3D(
            Position3D max,
            Position3D min
        )
        {
            Guard.ThrowIf.Argument.IsNull(max, nameof(max));
            Guard.ThrowIf.Argument.IsNull(min, nameof(min));

            // Rejects the corners if min exceeds max on any axis; equal values give a flat box.
            if (min.X > max.X
                || min.Y > max.Y
                || min.Z > max.Z
            )
            {
                throw new ArgumentException("Min greater then max");
            }

            Max = max;
            Min = min;

            MaxVector = Max.ToVector();
            MinVector = Min.ToVector();
        }

        public BoundingBox3D(
            IReadOnlyList<Position3D> points
        )
        {
            Guard.ThrowIf.Argument.IsNullOrEmpty(points, nameof(points));

            var (max, min) = CalculateMaxAndMin(points);

            Max = max;
            Min = min;

            MaxVector = Max.ToVector();
            MinVector = Min.ToVector();
        }

        public Position3D Min { get; }

        public Position3D Max { get; }

        public Vector3D MinVector { get; }

        public Vector3D MaxVector { get; }

        public Distance XSize => (Max.X - Min.X).Abs();

        public Distance YSize => (Max.Y - Min.Y).Abs();

        public Distance ZSize => (Max.Z - Min.Z).Abs();

        public Position3D Center => ((MaxVector + MinVector) * 0.5).ToPosition();

        [Pure]
        public BoundingBox3D AddBoundingBox(
            BoundingBox3D boundingBox
        )
        {
            Guard.ThrowIf.Argument.IsNull(boundingBox, nameof(boundingBox));

            // Takes the larger Max and the smaller Min on each axis, so the result encloses both
            // boxes. The result is then built through the order-checking constructor.
            var max = new Position3D(
                ValueObjectsMath.Max(Max.X, boundingBox.Max.X),
                ValueObjectsMath.Max(Max.Y, boundingBox.Max.Y),
                ValueObjectsMath.Max(Max.Z, boundingBox.Max.Z)
            );

            var min = new Position3D(
                ValueObjectsMath.Min(Min.X, boundingBox.Min.X),
                ValueObjectsMath.Min(Min.Y, boundingBox.Min.Y),
                ValueObjectsMath.Min(Min.Z, boundingBox.Min.Z)
            );

            return new BoundingBox3D(max, min);
        }

        private Tuple<Position3D, Position3D> CalculateMaxAndMin(
            IReadOnlyList<Position3D> points
        )
        {
            // Seeds the extremes with the first point; the loop visits that point again, which
            // leaves the extremes unchanged.
            var first = points.First();
            var maxX = first.X;
            var minX = maxX;
            var maxY = first.Y;
            var minY = maxY;
            var maxZ = first.Z;
            var minZ = maxZ;

            foreach (var point in points)
            {
                maxX = ValueObjectsMath.Max(maxX, point.X);
                minX = ValueObjectsMath.Min(minX, point.X);

                maxY = ValueObjectsMath.Max(maxY, point.Y);
                minY = ValueObjectsMath.Min(minY, point.Y);

                maxZ = ValueObjectsMath.Max(maxZ, point.Z);
                minZ = ValueObjectsMath.Min(minZ, point.Z);
            }

            return new Tuple<Position3D, Position3D>(
                new Position3D(maxX, maxY, maxZ),
                new Position3D(minX, minY, minZ)
            );
        }

        private Position3D[] CornerPoints()
        {
            var max = Max;
            var min = Min;

            var maxX = Max.X - Min.X;
            var maxY = Max.Y - Min.Y;

            return new[]
            {
                min,
                new Position3D( // left up
                    min.X,
                    min.Y + maxY,
                    min.Z
                ),
                new Position3D( // right up
                    min.X + maxX,
                    min.Y + maxY,
                    min.Z
                ),
                new Position3D( // right down
                    min.X + maxX,
                    min.Y,
                    min.Z
                ),
                max,
                new Position3D(
                    max.X,
                    max.Y - maxY,
                    max.Z
                ),
                new Position3D(
                    max.X - maxX,
                    max.Y - maxY,
                    max.Z
                ),
                new Position3D(
                    max.X - maxX,
                    max.Y,
                    max.Z
                )
            };
        }

        public bool IsInside(
            Position3D point
        )
        {
            Guard.ThrowIf.Argument.IsNull(point, nameof(point));

            return point.X.InInterval(Max.X, Min.X)
                   && point.Y.InInterval(Max.Y, Min.Y)
                   && point.Z.InInterval(Max.Z, Min.Z);
        }

        public Distance DistanceTo(
            BoundingBox3D secondBoundingBox
        )
        {
            Guard.ThrowIf.Argument.IsNull(secondBoundingBox, nameof(secondBoundingBox));

            // Each factor is the gap between the boxes on one axis and stays zero where their
            // ranges overlap or touch, so overlapping boxes are at distance zero.
            var xFactor = Coordinate.Zero;
            var yFactor = Coordinate.Zero;
            var zFactor = Coordinate.Zero;

            if (Max.X < secondBoundingBox.Min.X)
            {
                xFactor = secondBoundingBox.Min.X - Max.X;
            }
            else if (Min.X > secondBoundingBox.Max.X)
            {
                xFactor = Min.X - secondBoundingBox.Max.X;
            }

            if (Max.Y < secondBoundingBox.Min.Y)
            {
                yFactor = secondBoundingBox.Min.Y - Max.Y;
            }
            else if (Min.Y > secondBoundingBox.Max.Y)
            {
                yFactor = Min.Y - secondBoundingBox.Max.Y;
            }

            if (Max.Z < secondBoundingBox.Min.Z)
            {
                zFactor = secondBoundingBox.Min.Z - Max.Z;
            }
            else if (Min.Z > secondBoundingBox.Max.Z)
            {
                zFactor = Min.Z - secondBoundingBox.Max.Z;
            }

            // The squared gaps are summed, read in square metres and square-rooted back into a
            // Distance. For example, an x gap of 3 m, a y gap of 4 m and overlapping z ranges give
            // 5 m.
            return Distance.FromM(Math.Sqrt((
                (xFactor * xFactor) + (yFactor * yFactor) + (zFactor * zFactor)
            ).GetValueInM2().Value));
        }

        public BoundingBox2D ToBoundingBox2D()
        {
            // Drops Z and keeps the X and Y of each corner; the 2D constructor also takes max
            // first.
            return new BoundingBox2D(
                new Position2D(Max.X, Max.Y).ToPoint(),
                new Position2D(Min.X, Min.Y).ToPoint()
            );
        }

        /// <summary>
        /// Slab test: each axis gives the range of ray parameters [tMin, tMax] that lie inside that
        /// axis's slab, and the ray hits only if the ranges overlap. A zero direction component
        /// makes the inverse infinite, and if the origin also sits exactly on that slab's face the
        /// product is NaN. The NaN checks then take the other axis's value, and comparisons with
        /// NaN are false, so NaN never rejects. Example: origin (0, 0, 0), direction (1, 1, 0) and
        /// box (1, 1, -1) to (2, 2, 1) give X and Y ranges [1, 2] and a Z range of (-inf, +inf).
        /// tMax is then 2 and the result is true.
        /// </summary>
        public bool HasIntersectWithRay(Vector3D origin, Vector3D direction)
        {
            var inverseDirectionX = 1 / direction.X;
            var (tMinX, tMaxX) = GetInterval(inverseDirectionX, MinVector.X, MaxVector.X, origin.X);

            var inverseDirectionY = 1 / direction.Y;
            var (tMinY, tMaxY) = GetInterval(inverseDirectionY, MinVector.Y, MaxVector.Y, origin.Y);

            if (tMinX > tMaxY || tMinY > tMaxX)
            {
                return false;
            }

            // The combined range runs from the later entry to the earlier exit of the X and Y
            // ranges.
            tMinX = double.IsNaN(tMinX) ? tMinY : double.IsNaN(tMinY) ? tMinX : Math.Max(tMinX, tMinY);
            tMaxX = double.IsNaN(tMaxX) ? tMaxY : double.IsNaN(tMaxY) ? tMaxX : Math.Min(tMaxX, tMaxY);

            var inverseDirectionZ = 1 / direction.Z;
            var (tMinZ, tMaxZ) = GetInterval(inverseDirectionZ, MinVector.Z, MaxVector.Z, origin.Z);

            if (tMinX > tMaxZ || tMinZ > tMaxX)
            {
                return false;
            }

            tMaxX = double.IsNaN(tMaxX) ? tMaxZ : double.IsNaN(tMaxZ) ? tMaxX : Math.Min(tMaxX, tMaxZ);

            return tMaxX.PositiveOrZero();
        }

        private Tuple<double, double> GetInterval(
            double inverseDirection, double minPointCoordinate, double maxVectorCoordinate, double originCoordinate
        )
        {
            var t1 = (minPointCoordinate - originCoordinate) * inverseDirection;
            var t2 = (maxVectorCoordinate - originCoordinate) * inverseDirection;

            // Returns (entry, exit). With a negative inverse the ray moves toward smaller
            // coordinates and meets the max face first, so the two values swap. A direction of
            // -0.0 gives an inverse of -infinity, which also swaps.
            return inverseDirection >= 0
                ? new Tuple<double, double>(t1, t2)
                : new Tuple<double, double>(t2, t1);
        }

        #region IEquatable members

        [Pure]
        public override bool Equals(object obj) => obj is BoundingBox3D other && Equals(other);

        [Pure]
        public bool Equals(BoundingBox3D other)
        {
            // Exact comparison of both corners. The epsilon overload below compares within a
            // tolerance and, unlike this one, throws on null.
            return other != null &&
                   Max.Equals(other.Max) &&
                   Min.Equals(other.Min);
        }

        [Pure]
        public bool Equals(BoundingBox3D other, Distance epsilon)
        {
            Guard.ThrowIf.Argument.IsNull(other, nameof(other));
            Guard.ThrowIf.Argument.IsNull(epsilon, nameof(epsilon));

            return Max.Equals(other.Max, epsilon) &&
                   Min.Equals(other.Min, epsilon);
        }

        [Pure]
        public override int GetHashCode()
        {
            // Multiplying Min's hash before the XOR makes the result depend on which corner is
            // which, so swapping Min and Max changes the hash.
            return (Min.GetHashCode() * 397) ^ Max.GetHashCode();
        }

        #endregion
    }
}
