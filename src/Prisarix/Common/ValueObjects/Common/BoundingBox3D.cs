/*
 * Represents an axis-aligned box in 3D space as a Min and a Max corner plus an initialization
 * flag, where the default value None stands for "no box". Boxes are made from points. Each Create
 * overload, and the public ValueBuilder and Builder wrappers, feed points into the private
 * BuilderInternal, which keeps running per-axis extremes and turns them into a box in Build.
 * Sizes, distance, volume, intersection and containment give zero or false for None.
 * AddBoundingBox treats None as the empty side of a union.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.InternationalSystemOfUnits;

namespace Prisarix.Common.ValueObjects.Common;

#nullable enable
/// <summary>
/// Object-Value BoundingBox3D.
/// Is created by 2 or more points.
/// </summary>
[PublicAPI]
public readonly partial struct BoundingBox3D : IEquatable<BoundingBox3D>
{
    /// <summary>
    /// Never assigned, so it holds the default struct: _isInitialized is false and IsNone returns
    /// true for it.
    /// </summary>
    public static readonly BoundingBox3D None;

    public readonly Position3D Min;

    public readonly Position3D Max;

    /// <summary>
    /// False in every default instance; this flag, not the coordinates, decides whether a box is
    /// None.
    /// </summary>
    private readonly bool _isInitialized;

    public bool IsNone() => !_isInitialized;

    /// <summary>
    /// When both boxes are real, compares corners with the given tolerance. Two None boxes count as
    /// equal, and a None box never equals a real one.
    /// </summary>
    public bool Equals(BoundingBox3D other, Meter epsilon)
    {
        if (!IsNone() && !other.IsNone())
        {
            return Min.Equals(other.Min, epsilon) && Max.Equals(other.Max, epsilon);
        }

        return IsNone() == other.IsNone();
    }

    public bool Equals(BoundingBox3D other)
    {
        if (!IsNone() && !other.IsNone())
        {
            return Min.Equals(other.Min) && Max.Equals(other.Max);
        }

        return IsNone() == other.IsNone();
    }

    /// <inheritdoc />
    public override bool Equals(object? obj)
    {
        return obj is BoundingBox3D other && Equals(other);
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        unchecked
        {
            // Mixes the two corner hashes with the multiplier 397; unchecked lets the product wrap
            // instead of throwing on overflow.
            return (Min.GetHashCode() * 397) ^ Max.GetHashCode();
        }
    }

    public static bool operator ==(BoundingBox3D left, BoundingBox3D right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(BoundingBox3D left, BoundingBox3D right)
    {
        return !(left == right);
    }

    ////-----------------------
    #region Size

    [Pure]
    public Distance XSize()
    {
        if (IsNone()) return Distance.Zero;
        // Abs keeps the size non-negative even if Max.X lies below Min.X.
        var length = Meter.Abs(Max.X - Min.X);
        return new Distance(in length);
    }

    [Pure]
    public Distance YSize()
    {
        if (IsNone()) return Distance.Zero;
        var width = Meter.Abs(Max.Y - Min.Y);
        return new Distance(in width);
    }

    [Pure]
    public Distance ZSize()
    {
        if (IsNone()) return Distance.Zero;
        var height = Meter.Abs(Max.Z - Min.Z);
        return new Distance(in height);
    }

    /// <summary>
    /// Union of two boxes: each Max coordinate takes the larger value and each Min coordinate the
    /// smaller, so x ranges [0,2] and [1,5] give [0,5]. If one side is None, the other box is
    /// returned unchanged, so None acts as the identity.
    /// </summary>
    [Pure]
    public BoundingBox3D AddBoundingBox(in BoundingBox3D boundingBox)
    {
        if (IsNone()) return boundingBox;

        if (boundingBox.IsNone()) return this;

        var max = new Position3D(
            Meter.Max(Max.X, boundingBox.Max.X),
            Meter.Max(Max.Y, boundingBox.Max.Y),
            Meter.Max(Max.Z, boundingBox.Max.Z));

        var min = new Position3D(
            Meter.Min(Min.X, boundingBox.Min.X),
            Meter.Min(Min.Y, boundingBox.Min.Y),
            Meter.Min(Min.Z, boundingBox.Min.Z));

        // Arguments go in Max-then-Min order, the same order Build uses.
        return new BoundingBox3D(in max, in min);
    }

    [Pure]
    public BoundingBox3D TransformBy(in TransformationMatrixStruct transformation)
    {
        // Only the two stored corners, Min and Max, are fed to the builder; its TransformBy
        // applies the matrix, and Build turns the result into the new box.
        if (IsNone()) return this;

        var builder = new BuilderInternal();
        builder.AddPoint(Min);
        builder.AddPoint(Max);
        builder.TransformBy(in transformation);

        return builder.Build();
    }

    /// <summary>
    /// Calculates the distance along a single axis between two bounding boxes.
    /// If the axis values overlap, the distance is zero; otherwise, it calculates the gap between them.
    /// </summary>
    /// <param name="thisMax">The maximum value of the axis for the current bounding box.</param>
    /// <param name="thisMin">The minimum value of the axis for the current bounding box.</param>
    /// <param name="otherMax">The maximum value of the axis for the other bounding box.</param>
    /// <param name="otherMin">The minimum value of the axis for the other bounding box.</param>
    /// <returns>The distance along the specified axis between the two bounding boxes. Returns zero if the axes overlap.</returns>
    private static Meter CalculateAxisDistance(Meter thisMax, Meter thisMin, Meter otherMax, Meter otherMin)
    {
        // Uses Meter.Epsilon, so ranges that touch or overlap within that tolerance give zero.
        // Example: this range [0,2] and other range [5,7]; 2 is below 5, so the gap is 5 - 2 = 3.
        if (thisMax.LessThan(otherMin, Meter.Epsilon))
        {
            return otherMin - thisMax;
        }

        // Mirror case: the other range lies wholly below this one.
        if (thisMin.GreaterThan(otherMax, Meter.Epsilon))
        {
            return thisMin - otherMax;
        }

        return Meter.Zero;
    }

    /// <summary>
    /// Euclidean gap between the boxes, built from the per-axis gaps: dx=3, dy=4, dz=0 give
    /// sqrt(9+16+0)=5. Overlapping boxes give zero, and a None box on either side also gives zero
    /// rather than an error.
    /// </summary>
    [Pure]
    public Distance DistanceTo(in BoundingBox3D boundingBox)
    {
        if (IsNone() || boundingBox.IsNone()) return Distance.Zero;

        var dx = CalculateAxisDistance(Max.X, Min.X, boundingBox.Max.X, boundingBox.Min.X);
        var dy = CalculateAxisDistance(Max.Y, Min.Y, boundingBox.Max.Y, boundingBox.Min.Y);
        var dz = CalculateAxisDistance(Max.Z, Min.Z, boundingBox.Max.Z, boundingBox.Min.Z);

        // The summed squared gaps form a SquareMeter, and its Sqrt yields the Meter wrapped into
        // the Distance.
        var distance = SquareMeter.Sqrt(dx * dx + dy * dy + dz * dz);

        return new Distance(in distance);
    }

    [Pure]
    public CubicMeter Volume()
    {
        // Product of the three extents, so 2 × 3 × 4 gives 24 cubic meters; a None box has zero
        // sizes and therefore zero volume.
        return XSize().Meter * YSize().Meter * ZSize().Meter;
    }

    [Pure]
    public bool Intersects(in BoundingBox3D boundingBox)
    {
        if (IsNone() || boundingBox.IsNone()) return false;

        // The boxes overlap when this Max reaches the other Min and the other Max reaches this
        // Min, checked on all axes through AllComponentsGreaterOrEqual. Boxes that share only a
        // face or a corner still count as intersecting, and None on either side gives false.
        return AllComponentsGreaterOrEqual(in Max, in boundingBox.Min) && AllComponentsGreaterOrEqual(in boundingBox.Max, in Min);
    }

    /// <summary>
    /// Проверяет, находится ли точка внутри данного BoundingBox3D
    /// </summary>
    /// <param name="point">Проверяемая точка</param>
    /// <returns>Возвращает true, если точка находится внутри BoundingBox3D; в противном случае возвращается false</returns>
    [Pure]
    public bool IsInside(in Position3D point)
    {
        // The point must lie between Min and Max on every axis, boundary included; a None box
        // contains no point.
        return !IsNone() && AllComponentsGreaterOrEqual(in point, in Min) && AllComponentsGreaterOrEqual(in Max, in point);
    }

    /// <summary>
    /// Проверяет, находится ли boundingBox внутри данного BoundingBox3D
    /// </summary>
    /// <param name="boundingBox">Проверяемый boundingBox</param>
    /// <returns>Возвращает true, если boundingBox находится внутри BoundingBox3D; в противном случае возвращается false</returns>
    [Pure]
    public bool IsInside(in BoundingBox3D boundingBox)
    {
        if (boundingBox.IsNone() || IsNone()) return false;

        // The given box fits when its Min is not below this Min and its Max is not above this Max,
        // so two equal boxes contain each other.
        return AllComponentsGreaterOrEqual(in boundingBox.Min, in Min) && AllComponentsGreaterOrEqual(in Max, in boundingBox.Max);
    }

    #endregion

    ////-----------------------
    #region Create

    [Pure]
    public static BoundingBox3D Create(IEnumerable<Position3D> points)
    {
        // Null is rejected before any iteration; the sequence is then walked once by the builder.
        Guard.ThrowIf.Argument.IsNull(points);

        var builder = new BuilderInternal();

        builder.AddPoints(points);

        return builder.Build();
    }

    [Pure]
    public static BoundingBox3D Create(ConstantList<Position3D> points)
    {
        // ConstantList is a struct, so instead of a null check the guard rejects an uninitialized
        // list through its IsValid flag.
        Guard.ThrowIf.Argument.IsStructNotInitialized(points.IsValid);

        var builder = new BuilderInternal();

        builder.AddPoints(points);

        return builder.Build();
    }

    [Pure]
    public static BoundingBox3D Create(Position3D point1, Position3D point2)
    {
        // Points may come in any order, because the builder takes min and max per axis: (5,0,0)
        // and (1,3,0) give Min (1,0,0) and Max (5,3,0).
        var builder = new BuilderInternal();

        builder.AddPoint(point1);
        builder.AddPoint(point2);

        return builder.Build();
    }

    [Pure]
    public static BoundingBox3D Create(Position3D point1, Position3D point2, Position3D point3, Position3D point4)
    {
        var builder = new BuilderInternal();

        builder.AddPoint(point1);
        builder.AddPoint(point2);
        builder.AddPoint(point3);
        builder.AddPoint(point4);

        return builder.Build();
    }

    #endregion

    ////-----------------------
    #region Builder

    [PublicAPI]
    public ref struct ValueBuilder
    {
        /// <summary>
        /// ValueBuilder is a ref struct, so this wrapper lives only on the stack and cannot be
        /// boxed or kept in a class field. The inner struct is changed in place by each Add call.
        /// </summary>
        private BuilderInternal _innerBuilder;

        /// <summary>
        /// Must be called explicitly, because a default ValueBuilder skips this constructor and its
        /// inner builder would not start from the sentinel extremes.
        /// </summary>
        public ValueBuilder()
        {
            _innerBuilder = new BuilderInternal();
        }

        public void AddPoint(Position3D point)
        {
            _innerBuilder.AddPoint(point);
        }

        public void AddPoints(IEnumerable<Position3D> points)
        {
            Guard.ThrowIf.Argument.IsNull(points);

            _innerBuilder.AddPoints(points);
        }

        public void AddPoints(ConstantList<Position3D> points)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(points.IsValid);
            _innerBuilder.AddPoints(points);
        }

        [Pure]
        public BoundingBox3D Build()
        {
            return _innerBuilder.Build();
        }

        [Pure]
        public bool IsValid()
        {
            return _innerBuilder.IsValid();
        }
    }

    // Internal struct to store computed values without object allocation
    private partial struct BuilderInternal
    {
        /// <summary>
        /// Running per-axis extremes: the max fields only grow and the min fields only shrink as
        /// points arrive.
        /// </summary>
        private Meter _maxX;

        private Meter _minX;

        private Meter _maxY;

        private Meter _minY;

        private Meter _maxZ;

        private Meter _minZ;

        public BuilderInternal()
        {
            // Max fields start at Meter.MinValue and min fields at Meter.MaxValue, so the first
            // point replaces both; after adding (1,2,3), _maxX and _minX are both 1.
            _maxX = Meter.MinValue;
            _minX = Meter.MaxValue;
            _maxY = Meter.MinValue;
            _minY = Meter.MaxValue;
            _maxZ = Meter.MinValue;
            _minZ = Meter.MaxValue;
        }

        public void AddPoint(Position3D point)
        {
            _maxX = Meter.Max(_maxX, point.X);
            _minX = Meter.Min(_minX, point.X);
            _maxY = Meter.Max(_maxY, point.Y);
            _minY = Meter.Min(_minY, point.Y);
            _maxZ = Meter.Max(_maxZ, point.Z);
            _minZ = Meter.Min(_minZ, point.Z);
        }

        public void AddPoints(IEnumerable<Position3D> points)
        {
            Guard.ThrowIf.Argument.IsNull(points);

            // Indexed access on an IReadOnlyList avoids allocating an enumerator; any other
            // sequence goes through foreach.
            if (points is IReadOnlyList<Position3D> lst)
            {
                // Processing the list directly is more efficient
                for (var i = 0; i < lst.Count; i++)
                {
                    AddPoint(lst[i]);
                }
            }
            else
            {
                AddPointsAsEnumerable(points);
            }
        }

        public void AddPoints(ConstantList<Position3D> points)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(points.IsValid);

            foreach (var position3D in points)
            {
                AddPoint(position3D);
            }
        }

        private void AddPointsAsEnumerable(IEnumerable<Position3D> points)
        {
            // Handle the case where points are an IEnumerable
            foreach (var point in points)
            {
                AddPoint(point);
            }
        }

        [Pure]
        public BoundingBox3D Build()
        {
            // When IsValid reports false, the result is None instead of a box built from the
            // current extremes.
            if (!IsValid()) return None;

            var max = new Position3D(_maxX, _maxY, _maxZ);
            var min = new Position3D(_minX, _minY, _minZ);

            return new BoundingBox3D(in max, in min);
        }
        
    }

    [PublicAPI]
    public class Builder
    {
        /// <summary>
        /// Builder is a class, so unlike ValueBuilder it can be stored and kept across calls. Its
        /// BuilderInternal is a mutable field, so every Add call updates the same state.
        /// </summary>
        private BuilderInternal _innerBuilder;

        public Builder()
        {
            _innerBuilder = new BuilderInternal();
        }

        private Builder(BuilderInternal innerBuilder)
        {
            _innerBuilder = innerBuilder;
        }

        public void AddPoint(Position3D point)
        {
            _innerBuilder.AddPoint(point);
        }

        public void AddPoints(IEnumerable<Position3D> points)
        {
            Guard.ThrowIf.Argument.IsNull(points);

            _innerBuilder.AddPoints(points);
        }

        public void AddPoints(ConstantList<Position3D> points)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(points.IsValid);

            _innerBuilder.AddPoints(points);
        }

        [Pure]
        public BoundingBox3D Build()
        {
            return _innerBuilder.Build();
        }

        [Pure]
        public bool IsValid()
        {
            return _innerBuilder.IsValid();
        }
    }

    #endregion
}
