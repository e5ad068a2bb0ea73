using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.InternationalSystemOfUnits;

namespace Prisarix.Common.ValueObjects.Common
{
    /// <summary>
    ///     Represents a bounding box on a horizontal plane (X,Y).
    /// </summary>
    [PublicAPI]
    public readonly partial struct BoundingBox2D : IEquatable<BoundingBox2D>
    {
        /// <summary>
        /// default leaves _isInitialized false, so any default(BoundingBox2D) is None.
        /// </summary>
        public static readonly BoundingBox2D None = default;

        /// <summary>
        ///     Min point.
        /// </summary>
        public readonly Position2D Min;

        /// <summary>
        ///     Max point.
        /// </summary>
        public readonly Position2D Max;

        private readonly bool _isInitialized;

        /// <summary>
        ///     Determines if instance is initialized, if not, it represents a None type.
        /// </summary>
        /// <returns>Returns <see langword="true" /> if instance is not initialized, otherwise <see langword="false" />.</returns>
        public bool IsNone() => !this._isInitialized;

        /// <summary>
        ///     Determines whether two instances are equal.
        /// </summary>
        /// <param name="other">The instance to compare to.</param>
        /// <param name="epsilon">The <see cref="Meter" /> tolerance.</param>
        /// <returns>Returns a <see langword="true" /> if the instances are equal, otherwise <see langword="false" />.</returns>
        public bool Equals(BoundingBox2D other, Meter epsilon) =>
            !this.IsNone() && !other.IsNone()
                ? this.Min.Equals(other.Min, epsilon) && this.Max.Equals(other.Max, epsilon)
                : this.IsNone() == other.IsNone();

        /// <summary>
        ///     Determines whether two <see cref="BoundingBox2D" /> instances are equal.
        /// </summary>
        /// <param name="other">The instance to compare to.</param>
        /// <returns>Returns a <see langword="true" /> if the instances are equal, otherwise <see langword="false" />.</returns>
        public bool Equals(BoundingBox2D other) =>
            !this.IsNone() && !other.IsNone()
                ? this.Min.Equals(other.Min) && this.Max.Equals(other.Max)
                : this.IsNone() == other.IsNone();

        /// <summary>
        ///     Determines whether two <see cref="BoundingBox2D" /> instances are equal.
        /// </summary>
        /// <param name="obj">The instance to compare to.</param>
        /// <returns>Returns a <see langword="true" /> if the instances are equal, otherwise <see langword="false" />.</returns>
        public override bool Equals(object? obj) => obj is BoundingBox2D other && Equals(other);

        /// <summary>
        ///     Gets the hash code for the instance of <see cref="BoundingBox2D" />.
        /// </summary>
        /// <returns>Returns a hash code as an int.</returns>
        public override int GetHashCode()
        {
            // Unchecked lets the multiplication wrap instead of throwing when compiled in a
            // checked context. The factor 397 keeps a swapped Min and Max from hashing alike.
            unchecked
            {
                return (this.Min.GetHashCode() * 397) ^ this.Max.GetHashCode();
            }
        }

        /// <summary>
        ///     Determines whether the two <see cref="BoundingBox2D" /> instances are equal.
        /// </summary>
        public static bool operator ==(BoundingBox2D left, BoundingBox2D right) => left.Equals(right);

        /// <summary>
        ///     Determines whether the two <see cref="BoundingBox2D" /> instances are not equal.
        /// </summary>
        public static bool operator !=(BoundingBox2D left, BoundingBox2D right) => !(left == right);

        /// <summary>
        ///     Gets the <see cref="Distance" /> in X-axis. The value is the length of the <see cref="BoundingBox2D" />.
        /// </summary>
        /// <returns>
        ///     Returns <see cref="Distance.Zero" /> if the instance is <see cref="None" />,
        ///     otherwise the <b>X</b> part of the instance is returned.
        /// </returns>
        [Pure]
        public Distance XSize()
        {
            if (IsNone()) return Distance.Zero;

            // Abs keeps the size non-negative even if Max.X is below Min.X. For example, Max.X = 5
            // and Min.X = 2 give 3 m.
            var value = Meter.Abs(this.Max.X - this.Min.X);
            return new Distance(in value);
        }


        /// <summary>
        ///     Gets the <see cref="Distance" /> in Y-axis. The value is the width of the <see cref="BoundingBox2D" />.
        /// </summary>
        /// <returns>
        ///     Returns <see cref="Distance.Zero" /> if the instance is <see cref="None" />,
        ///     otherwise the <b>Y</b> part of the instance is returned.
        /// </returns>
        [Pure]
        public Distance YSize()
        {
            if (IsNone()) return Distance.Zero;

            var value = Meter.Abs(this.Max.Y - this.Min.Y);
            return new Distance(in value);
        }

        /// <summary>
        ///     Adds a bounding box instance to the current instance.
        /// </summary>
        /// <param name="boundingBox">The bounding box instance to add.</param>
        /// <returns>Returns the sum of the bounding boxes.</returns>
        [Pure]
        public BoundingBox2D AddBoundingBox(in BoundingBox2D boundingBox)
        {
            // None acts as the identity for union, so merging with None returns the other box
            // unchanged.
            if (IsNone()) return boundingBox;
            if (boundingBox.IsNone()) return this;
            // The union takes the larger max and the smaller min on each axis. For example,
            // [0,2]×[0,1] with [1,4]×[-1,3] gives [0,4]×[-1,3].
            var maxPosition =
                new Position2D(Meter.Max(this.Max.X, boundingBox.Max.X), Meter.Max(this.Max.Y, boundingBox.Max.Y));

            var minPosition = new Position2D(Meter.Min(this.Min.X, boundingBox.Min.X),
                Meter.Min(this.Min.Y, boundingBox.Min.Y));

            return new BoundingBox2D(in maxPosition, in minPosition);
        }

        /// <summary>
        /// Returns the gap between two intervals on one axis, or zero when they overlap or are
        /// within Meter.Epsilon of touching. For example, this [0,2] with other [5,7] gives 3, and
        /// this [6,8] with other [0,2] gives 4.
        /// </summary>
        private static Meter CalculateAxisDistance(
            Meter thisMax,
            Meter thisMin,
            Meter otherMax,
            Meter otherMin)
        {
            // This case covers this interval lying entirely below the other one.
            if (thisMax.LessThan(in otherMin, Meter.Epsilon)) return otherMin - thisMax;

            return thisMin.GreaterThan(otherMax, Meter.Epsilon) ? thisMin - otherMax : Meter.Zero;
        }


        /// <summary>
        ///     Calculating a distance between the bounding boxes.
        /// </summary>
        /// <param name="boundingBox">The bounding box instance.</param>
        /// <returns>Returns a distance as <see cref="Distance" />.</returns>
        [Pure]
        public Distance DistanceTo(in BoundingBox2D boundingBox)
        {
            // A None operand yields zero, the same result as overlapping boxes.
            if (IsNone() || boundingBox.IsNone())
                return Distance.Zero;
            var xDistance = CalculateAxisDistance(this.Max.X, this.Min.X, boundingBox.Max.X, boundingBox.Min.X);
            var yDistance = CalculateAxisDistance(this.Max.Y, this.Min.Y, boundingBox.Max.Y, boundingBox.Min.Y);

            // The per-axis gaps combine as a Euclidean length, so boxes apart on both axes measure
            // corner to corner. For example, gaps of 3 m and 4 m give 5 m.
            var value = SquareMeter.Sqrt(xDistance * xDistance + yDistance * yDistance);
            return new Distance(in value);
        }

        /// <summary>
        ///     Gets the area in squared meters, but in the XY, on the XY plane.
        /// </summary>
        /// <returns>Returns the calculated area in square meters, on the XY plane.</returns>
        [Pure]
        public SquareMeter Area()
        {
            var xSize = XSize();
            var ySize = YSize();


            // The result is a SquareMeter rather than an Area because it can be zero, which Area
            // rejects. That happens for None or for a box flat on one axis. A 3 m × 2 m box gives
            // 6 m².
            return xSize.Meter * ySize.Meter;
        }


        /// <summary>
        ///     Determines whether two bounding boxes intersect each other.
        /// </summary>
        /// <param name="boundingBox">The bounding box instance to check if it intersects with the current instance.</param>
        /// <returns>Returns <see langword="true" /> if the bounding boxes intersect each other, otherwise <see langword="false" />.</returns>
        [Pure]
        public bool Intersects(in BoundingBox2D boundingBox)
        {
            // Each box's max must reach the other's min on every axis. Because the test is
            // greater-or-equal, boxes that only share an edge or a corner count as intersecting.
            return !IsNone() && !boundingBox.IsNone() &&
                   AllComponentsGreaterOrEqual(in this.Max, in boundingBox.Min)
                   && AllComponentsGreaterOrEqual(in boundingBox.Max, in this.Min);
        }


        /// <summary>
        ///     Determines whether a point is inside the instance.
        /// </summary>
        /// <param name="point">The point position to check if it is inside the current instance.</param>
        /// <returns>
        ///     Returns <see langword="true" /> if the point is inside the current instance,
        ///     otherwise <see langword="false" />.
        /// </returns>
        [Pure]
        public bool IsInside(in Position2D point) =>
            !IsNone() && AllComponentsGreaterOrEqual(in point, in this.Min) &&
            AllComponentsGreaterOrEqual(in this.Max, in point);

        /// <summary>
        ///     Determines whether a bounding box is inside the instance.
        /// </summary>
        /// <param name="boundingBox">The bounding box to check if it is inside the current instance.</param>
        /// <returns>
        ///     Returns <see langword="true" /> if the bounding box is inside the current instance,
        ///     otherwise <see langword="false" />.
        /// </returns>
        [Pure]
        public bool IsInside(in BoundingBox2D boundingBox)
        {
            // Equal boxes are inside each other, and None is neither inside nor containing any
            // box.
            return !boundingBox.IsNone() && !IsNone() &&
                   AllComponentsGreaterOrEqual(in boundingBox.Min, in this.Min) &&
                   AllComponentsGreaterOrEqual(in this.Max, in boundingBox.Max);
        }


        /// <summary>
        ///     Create a <see cref="BoundingBox2D" /> instance containing all the points in an enumeration.
        /// </summary>
        /// <param name="points">The enumeration of points that determines the size of a bounding box.</param>
        [Pure]
        public static BoundingBox2D Create(IEnumerable<Position2D> points)
        {
            // An empty sequence yields None, while a null sequence throws.
            Guard.ThrowIf.Argument.IsNull(points);
            var innerBuilder = new BuilderInternal();
            innerBuilder.AddPoints(points);
            return innerBuilder.Build();
        }

        /// <summary>
        ///     Create a <see cref="BoundingBox2D" /> instance containing all the points in a list.
        /// </summary>
        /// <param name="points">
        ///     The read-only instance of <see cref="ConstantList{T}" /> of points that determines the size of
        ///     a bounding box.
        /// </param>
        [Pure]
        public static BoundingBox2D Create(ConstantList<Position2D> points)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(points.IsValid);
            var innerBuilder = new BuilderInternal();
            innerBuilder.AddPoints(points);
            return innerBuilder.Build();
        }

        /// <summary>
        ///     Create a <see cref="BoundingBox2D" /> instance containing two points.
        /// </summary>
        /// <param name="point1">The first point that determines the size of a bounding box.</param>
        /// <param name="point2">The second point that determines the size of a bounding box.</param>
        [Pure]
        public static BoundingBox2D Create(Position2D point1, Position2D point2)
        {
            // The points may come in any order because the builder sorts them per axis. For
            // example, (3,1) and (1,4) give min (1,1) and max (3,4). The same point passed twice
            // gives a zero-size box, not None.
            var innerBuilder = new BuilderInternal();
            innerBuilder.AddPoint(point1);
            innerBuilder.AddPoint(point2);
            return innerBuilder.Build();
        }
    }
}
