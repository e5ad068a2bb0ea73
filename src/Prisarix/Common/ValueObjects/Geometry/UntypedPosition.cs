using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using System;

namespace Prisarix.Common.ValueObjects.Geometry;

/// <summary>
/// Untyped 3D position defined with its <see cref="X"/>, <see cref="Y"/>, <see cref="Z"/> coordinates
/// </summary>
/// <param name="x"><see cref="X"/></param>
/// <param name="y"><see cref="Y"/></param>
/// <param name="z"><see cref="Z"/></param>
readonly struct UntypedPosition(double x, double y, double z) : IEquatable<UntypedPosition>
{
    /// <summary>
    /// Minimum possible 3D position - the lowest finite double value by all components
    /// </summary>
    internal static readonly UntypedPosition MinPosition = new(double.MinValue, double.MinValue, double.MinValue);

    /// <summary>
    /// Maximum possible 3D position - the highest finite double value by all components
    /// </summary>
    internal static readonly UntypedPosition MaxPosition = new(double.MaxValue, double.MaxValue, double.MaxValue);

    /// <summary>
    /// X coordinate, meters
    /// </summary>
    internal readonly double X = x;

    /// <summary>
    /// Y coordinate, meters
    /// </summary>
    internal readonly double Y = y;

    /// <summary>
    /// Z coordinate, meters
    /// </summary>
    internal readonly double Z = z;

    /// <summary>
    /// Initializes with a typed 3D position
    /// </summary>
    /// <param name="position">Typed 3D position</param>
    internal UntypedPosition(in Position3D position) : this(position.X.ValueInMeter(), position.Y.ValueInMeter(), position.Z.ValueInMeter())
    {
    }

    /// <summary>
    /// Converts an untyped 3D position to a typed one
    /// </summary>
    /// <returns>Converted 3D position</returns>
    internal Position3D ToPosition3D() => new(X.FromMeter(), Y.FromMeter(), Z.FromMeter());

    /// <summary>
    /// Compares a position with this position in a dimension
    /// </summary>
    /// <param name="position">Position to compare to</param>
    /// <param name="dimension">A dimension to compare in: 0 = X, 1 = Y, 2 = Z</param>
    /// <returns>A signed number indicating the relative values of this and the input position. 0 = positions are equal, -1 = this is less than the input position,
    /// 1 = this is greater than the input position</returns>
    internal int Compare(in UntypedPosition position, int dimension) => dimension switch
    {
        0 => X.CompareTo(position.X),
        1 => Y.CompareTo(position.Y),
        2 => Z.CompareTo(position.Z),
        _ => throw new ArgumentOutOfRangeException(nameof(dimension), dimension, null)
    };

    /// <summary>
    /// Computes a square of a distance between this and another position
    /// </summary>
    /// <param name="position">Position to compute the distance to</param>
    /// <returns>Square of the distance</returns>
    internal double DistanceSquare(in UntypedPosition position)
    {
        // Leaving out the square root keeps this cheap; comparing squared distances gives the same
        // order as comparing true distances, since both are non-negative.
        var dX = X - position.X;
        var dY = Y - position.Y;
        var dZ = Z - position.Z;
        // For (0,0,0) and (1,2,2) this returns 9, which is the square of the true distance 3.
        return (dX * dX) + (dY * dY) + (dZ * dZ);
    }

    /// <summary>
    /// Changes determined component (X, Y or Z) of this position and returns a new point
    /// </summary>
    /// <param name="position">Position with a new component to use</param>
    /// <param name="dimension">Dimension to update the component in: 0 = X, 1 = Y, 2 = Z</param>
    /// <returns>New untyped position</returns>
    internal UntypedPosition ChangeComponent(in UntypedPosition position, int dimension) => dimension switch
    {
        0 => new UntypedPosition(position.X, Y, Z),
        1 => new UntypedPosition(X, position.Y, Z),
        2 => new UntypedPosition(X, Y, position.Z),
        _ => throw new ArgumentOutOfRangeException(nameof(dimension), dimension, null)
    };

    /// <summary>
    /// Changes determined component (X, Y or Z) of this position and returns a new point
    /// </summary>
    /// <param name="newComponent">New component to set</param>
    /// <param name="dimension">Dimension to update the component in</param>
    /// <returns>New untyped position</returns>
    internal UntypedPosition ChangeComponent(double newComponent, int dimension) => dimension switch
    {
        0 => new UntypedPosition(newComponent, Y, Z),
        1 => new UntypedPosition(X, newComponent, Z),
        2 => new UntypedPosition(X, Y, newComponent),
        _ => throw new ArgumentOutOfRangeException(nameof(dimension), dimension, null)
    };

    /// <summary>
    /// Gets this untyped position component value in determined dimension
    /// </summary>
    /// <param name="dimension">Dimension: 0 = X, 1 = Y, 2 = Z</param>
    /// <returns>Value of a component in the determined dimension, meters</returns>
    internal double At(int dimension) => dimension switch
    {
        0 => X,
        1 => Y,
        2 => Z,
        _ => throw new ArgumentOutOfRangeException(nameof(dimension), dimension, null)
    };

    /// <summary>
    /// Finds minimum by all components between two points
    /// </summary>
    /// <param name="left">First point</param>
    /// <param name="right">Second point</param>
    /// <returns>New 3D point with minimal values</returns>
    internal static UntypedPosition MinByAll(in UntypedPosition left, in UntypedPosition right) =>
        new(Math.Min(left.X, right.X), Math.Min(left.Y, right.Y), Math.Min(left.Z, right.Z));

    /// <summary>
    /// Finds maximum by all components between two points
    /// </summary>
    /// <param name="left">First point</param>
    /// <param name="right">Second point</param>
    /// <returns>New 3D point with maximal values</returns>
    internal static UntypedPosition MaxByAll(in UntypedPosition left, in UntypedPosition right) =>
        new(Math.Max(left.X, right.X), Math.Max(left.Y, right.Y), Math.Max(left.Z, right.Z));

    #region Object and IEquatable implementations

    /// <inheritdoc/>
    public bool Equals(UntypedPosition other) => X.Equals(other.X) && Y.Equals(other.Y) && Z.Equals(other.Z);

    /// <inheritdoc/>
    public override bool Equals(object? obj) => obj is UntypedPosition position && Equals(position);

    /// <inheritdoc/>
    public override int GetHashCode() => HashCode.Combine(X, Y, Z);

    /// <inheritdoc/>
    public override string ToString() => $"({X}, {Y}, {Z})";

    #endregion Object and IEquatable implementations
}
