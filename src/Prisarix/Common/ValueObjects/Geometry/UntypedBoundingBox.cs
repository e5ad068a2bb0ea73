using JetBrains.Annotations;
using Prisarix.Common.ValueObjects.Common;
using System;

namespace Prisarix.Common.ValueObjects.Geometry;

/// <summary>
/// Untyped 3D bounding box defined by its <see cref="Min"/> and <see cref="Max"/> points
/// </summary>
/// <param name="min"><see cref="Min"/></param>
/// <param name="max"><see cref="Max"/></param>
readonly struct UntypedBoundingBox(in UntypedPosition min, in UntypedPosition max) : IEquatable<UntypedBoundingBox>
{
    /// <summary>
    /// Minimum point, meters
    /// </summary>
    internal readonly UntypedPosition Min = min;

    /// <summary>
    /// Maximum point, meters
    /// </summary>
    internal readonly UntypedPosition Max = max;

    /// <summary>
    /// Initializes a bounding box from a typed data structure
    /// </summary>
    /// <param name="boundingBox">Typed bounding box to convert</param>
    internal UntypedBoundingBox(in BoundingBox3D boundingBox) : this(new UntypedPosition(in boundingBox.Min), new UntypedPosition(in boundingBox.Max))
    {
    }

    /// <summary>
    /// Constructs an over-sized bounding box based on finite double max and min values
    /// </summary>
    [Pure]
    internal static UntypedBoundingBox Infinite() => new(in UntypedPosition.MinPosition, in UntypedPosition.MaxPosition);

    /// <summary>
    /// Converts a bounding box to a typed data structure
    /// </summary>
    /// <returns>Converted bounding box</returns>
    [Pure]
    internal BoundingBox3D ToBoundingBox3D() => new(Max.ToPosition3D(), Min.ToPosition3D());

    /// <summary>
    /// Computes a center of a bounding box
    /// </summary>
    [Pure]
    internal UntypedPosition Center() => new((Min.X + Max.X) / 2, (Min.Y + Max.Y) / 2, (Min.Z + Max.Z) / 2);

    /// <summary>
    /// Computes a bounding box volume
    /// </summary>
    [Pure]
    internal double Volume() => (Max.X - Min.X) * (Max.Y - Min.Y) * (Max.Z - Min.Z);

    /// <summary>
    /// Determines whether a bounding box intersects another bounding box
    /// </summary>
    /// <param name="boundingBox">Bounding box to test for intersection</param>
    /// <returns><see langword="true"/> if the bounding boxes intersect and <see langword="false"/> - if not</returns>
    [Pure]
    public bool Intersects(in UntypedBoundingBox boundingBox) => AllComponentsGreaterOrEqual(in Max, in boundingBox.Min)
                                                                 && AllComponentsGreaterOrEqual(in boundingBox.Max, in Min);

    /// <summary>
    /// Determines whether a bounding box is inside another bounding box
    /// </summary>
    /// <param name="boundingBox">Bounding box to test for inclusion</param>
    /// <returns><see langword="true"/> if the bounding box is fully inside and <see langword="false"/> - if not</returns>
    [Pure]
    public bool IsInside(in UntypedBoundingBox boundingBox) => AllComponentsGreaterOrEqual(in boundingBox.Min, in Min)
                                                               && AllComponentsGreaterOrEqual(in Max, in boundingBox.Max);

    /// <summary>
    /// Determines whether all components of the <paramref name="left"/> position are greater than or equal to those of <paramref name="right"/>
    /// using fast logic without function calls
    /// </summary>
    /// <param name="left">Position to compare</param>
    /// <param name="right">Reference position to compare with</param>
    /// <returns><see langword="true"/> if all components of the left position are greater than or equal to those of right
    /// and <see langword="false"/> - if not</returns>
    [Pure]
    static bool AllComponentsGreaterOrEqual(in UntypedPosition left, in UntypedPosition right) =>
        left.X >= right.X && left.Y >= right.Y && left.Z >= right.Z;

    /// <summary>
    /// Combines two bounding boxes. The resulted bounding box encloses both bounding boxes
    /// </summary>
    /// <param name="other">Other bounding box to combine with</param>
    /// <returns>Resulted bounding box</returns>
    [Pure]
    internal UntypedBoundingBox Add(in UntypedBoundingBox other)
    {
        // Taking the componentwise minimum and maximum gives the smallest box enclosing both; for
        // example (0,0,0)-(1,1,1) joined with (2,-1,0)-(3,0,5) gives (0,-1,0)-(3,1,5).
        var resultedMin = UntypedPosition.MinByAll(Min, other.Min);
        var resultedMax = UntypedPosition.MaxByAll(Max, other.Max);
        // Add is closed under Infinite(): joining any box with it gives back the infinite box,
        // because its corners already hold the extreme finite doubles.
        return new UntypedBoundingBox(in resultedMin, in resultedMax);
    }

    /// <summary>
    /// Changes determined component (X, Y or Z) of a minimum bounding box point
    /// </summary>
    /// <param name="newPosition">Position with a new component to use</param>
    /// <param name="dimension">Dimension to update the component in</param>
    /// <returns>Resulted bounding box</returns>
    [Pure]
    internal UntypedBoundingBox ChangeMinPosition(in UntypedPosition newPosition, int dimension) =>
        new(Min.ChangeComponent(in newPosition, dimension), in Max);

    /// <summary>
    /// Changes determined component (X, Y or Z) of a maximum bounding box point
    /// </summary>
    /// <param name="newPosition">Position with a new component to use</param>
    /// <param name="dimension">Dimension to update the component in</param>
    /// <returns>Resulted bounding box</returns>
    [Pure]
    internal UntypedBoundingBox ChangeMaxPosition(in UntypedPosition newPosition, int dimension) =>
        new(in Min, Max.ChangeComponent(in newPosition, dimension));

    /// <summary>
    /// Gets the closest point to a position located in a bounding box. If a position is located in a bounding box, it is returned
    /// </summary>
    /// <param name="toPosition">Position to get the closest point located in a bounding box to</param>
    /// <returns>The closest point located in bounding box</returns>
    [Pure]
    internal UntypedPosition GetClosestPoint(in UntypedPosition toPosition)
    {
        // Math.Clamp throws when Min exceeds Max on an axis, so this method needs a well-formed
        // box with Min no greater than Max on every axis.
        var x = Math.Clamp(toPosition.X, Min.X, Max.X);
        var y = Math.Clamp(toPosition.Y, Min.Y, Max.Y);
        // A point inside the box is returned unchanged; a point outside is moved onto the nearest
        // face, edge or corner, for example (5,0.5,-2) in a unit box becomes (1,0.5,0).
        var z = Math.Clamp(toPosition.Z, Min.Z, Max.Z);
        return new UntypedPosition(x, y, z);
    }

    #region Object and IEquatable implementations

    /// <inheritdoc/>
    public bool Equals(UntypedBoundingBox other) => Min.Equals(other.Min) && Max.Equals(other.Max);

    /// <inheritdoc/>
    public override bool Equals(object? obj) => obj is UntypedBoundingBox box && Equals(box);

    /// <inheritdoc/>
    public override int GetHashCode() => HashCode.Combine(Min, Max);

    /// <summary>
    /// Determines whether two bounding boxes are equal
    /// </summary>
    /// <param name="left">First bounding box to compare</param>
    /// <param name="right">Second bounding box to compare to</param>
    /// <returns><see langword="true"/> - if the bounding boxes are equal and <see langword="false"/> - if not</returns>
    [Pure]
    public static bool operator ==(UntypedBoundingBox left, UntypedBoundingBox right) => left.Equals(right);

    /// <summary>
    /// Determines whether two bounding boxes are not equal
    /// </summary>
    /// <param name="left">First bounding box to compare</param>
    /// <param name="right">Second bounding box to compare to</param>
    /// <returns><see langword="true"/> - if the bounding boxes are not equal and <see langword="false"/> - if they are</returns>
    [Pure]
    public static bool operator !=(UntypedBoundingBox left, UntypedBoundingBox right) => !left.Equals(right);

    /// <inheritdoc/>
    public override string ToString() => $"Min: {Min}, Max: {Max}";

    #endregion Object and IEquatable implementations
}
