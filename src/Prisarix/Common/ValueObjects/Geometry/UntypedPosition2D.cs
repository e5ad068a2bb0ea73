using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using System;

namespace Prisarix.Common.ValueObjects.Geometry;

/// <summary>
/// Untyped 2D position defined with its <see cref="X"/>, <see cref="Y"/> coordinates
/// </summary>
/// <param name="x"><see cref="X"/></param>
/// <param name="y"><see cref="Y"/></param>
readonly struct UntypedPosition2D(double x, double y) : IEquatable<UntypedPosition2D>
{
    /// <summary>
    /// Minimum possible 2D position - the lowest finite double value by all components
    /// </summary>
    internal static readonly UntypedPosition2D MinPosition = new(double.MinValue, double.MinValue);

    /// <summary>
    /// Maximum possible 2D position - the highest finite double value by all components
    /// </summary>
    internal static readonly UntypedPosition2D MaxPosition = new(double.MaxValue, double.MaxValue);

    /// <summary>
    /// X coordinate, meters
    /// </summary>
    internal readonly double X = x;

    /// <summary>
    /// Y coordinate, meters
    /// </summary>
    internal readonly double Y = y;

    /// <summary>
    /// Initializes with a typed 2D position
    /// </summary>
    /// <param name="position">Typed 2D position</param>
    internal UntypedPosition2D(in Position2D position) : this(position.X.ValueInMeter(), position.Y.ValueInMeter())
    {
    }

    /// <summary>
    /// Converts an untyped 2D position to a typed one
    /// </summary>
    /// <returns>Converted 2D position</returns>
    internal Position2D ToPosition2D() => new(X.FromMeter(), Y.FromMeter());

    /// <summary>
    /// Compares a position with this position in a dimension
    /// </summary>
    /// <param name="position">Position to compare to</param>
    /// <param name="dimension">A dimension to compare in: 0 = X, 1 = Y</param>
    /// <returns>A signed number indicating the relative values of this and the input position. 0 = positions are equal, -1 = this is less than the input position,
    /// 1 = this is greater than the input position</returns>
    internal int Compare(in UntypedPosition2D position, int dimension) => dimension switch
    {
        0 => X.CompareTo(position.X),
        1 => Y.CompareTo(position.Y),
        _ => throw new ArgumentOutOfRangeException(nameof(dimension), dimension, null)
    };

    /// <summary>
    /// Computes a square of a distance between this and another position
    /// </summary>
    /// <param name="position">Position to compute the distance to</param>
    /// <returns>Square of the distance</returns>
    internal double DistanceSquare(in UntypedPosition2D position)
    {
        // Leaving out the square root keeps this cheap; squared distances sort in the same order
        // as true distances.
        var dX = X - position.X;
        var dY = Y - position.Y;
        // For (0,0) and (3,4) this returns 25, which is the square of the true distance 5.
        return (dX * dX) + (dY * dY);
    }

    /// <summary>
    /// Changes determined component (X or Y) of this position and returns a new point
    /// </summary>
    /// <param name="position">Position with a new component to use</param>
    /// <param name="dimension">Dimension to update the component in: 0 = X, 1 = Y</param>
    /// <returns>New untyped position</returns>
    internal UntypedPosition2D ChangeComponent(in UntypedPosition2D position, int dimension) => dimension switch
    {
        0 => new UntypedPosition2D(position.X, Y),
        1 => new UntypedPosition2D(X, position.Y),
        _ => throw new ArgumentOutOfRangeException(nameof(dimension), dimension, null)
    };

    /// <summary>
    /// Changes determined component (X or Y) of this position and returns a new point
    /// </summary>
    /// <param name="newComponent">New component to set</param>
    /// <param name="dimension">Dimension to update the component in</param>
    /// <returns>New untyped position</returns>
    internal UntypedPosition2D ChangeComponent(double newComponent, int dimension) => dimension switch
    {
        0 => new UntypedPosition2D(newComponent, Y),
        1 => new UntypedPosition2D(X, newComponent),
        _ => throw new ArgumentOutOfRangeException(nameof(dimension), dimension, null)
    };

    /// <summary>
    /// Gets this untyped position component value in determined dimension
    /// </summary>
    /// <param name="dimension">Dimension: 0 = X, 1 = Y</param>
    /// <returns>Value of a component in the determined dimension, meters</returns>
    internal double At(int dimension) => dimension switch
    {
        0 => X,
        1 => Y,
        _ => throw new ArgumentOutOfRangeException(nameof(dimension), dimension, null)
    };

    /// <summary>
    /// Finds minimum by all components between two points
    /// </summary>
    /// <param name="left">First point</param>
    /// <param name="right">Second point</param>
    /// <returns>New 2D point with minimal values</returns>
    internal static UntypedPosition2D MinByAll(in UntypedPosition2D left, in UntypedPosition2D right) =>
        new(Math.Min(left.X, right.X), Math.Min(left.Y, right.Y));

    /// <summary>
    /// Finds maximum by all components between two points
    /// </summary>
    /// <param name="left">First point</param>
    /// <param name="right">Second point</param>
    /// <returns>New 2D point with maximal values</returns>
    internal static UntypedPosition2D MaxByAll(in UntypedPosition2D left, in UntypedPosition2D right) =>
        new(Math.Max(left.X, right.X), Math.Max(left.Y, right.Y));

    #region Object and IEquatable implementations

    /// <inheritdoc/>
    public bool Equals(UntypedPosition2D other) => X.Equals(other.X) && Y.Equals(other.Y);

    /// <inheritdoc/>
    public override bool Equals(object? obj) => obj is UntypedPosition2D position && Equals(position);

    /// <inheritdoc/>
    public override int GetHashCode() => HashCode.Combine(X, Y);

    /// <inheritdoc/>
    public override string ToString() => $"({X}, {Y})";

    #endregion Object and IEquatable implementations
}
