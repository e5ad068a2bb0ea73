/*
 * Models a coloured sphere by radius and centre position, with get-only properties; Move and
 * Transform return a new sphere instead of changing this one. Equals and GetHashCode cover radius,
 * centre and colour. GetChecksum is built from the GetValueInMm values of the radius and centre
 * coordinates plus the colour checksum.
 */
using System;
using Prisarix.EBimSerializer.Serialize.Extensions;
using Prisarix.Geometry.Objects;
using Prisarix.Utils;
using Prisarix.ValueObjects.Common;
using Newtonsoft.Json;
using Point3d = Prisarix.Utils.Point3d;

namespace Prisarix.EBimSerializer.Serialize.Shapes;

/// <summary>
/// Представляет сферу в 3D-пространстве с заданным радиусом, центром и цветом.
/// </summary>
[Serializable]
public sealed class EBimSphere : IEBimGraphic, IChecksumProvider, IEquatable<EBimSphere>
{
    /// <summary>
    /// Конструктор
    /// </summary>
    /// <param name="radius">радиус сферы</param>
    /// <param name="center">центр сферы</param>
    /// <param name="color">цвет сферы</param>
    public EBimSphere(Distance radius, Position3D center, Color color)
    {
        Guard.ThrowIf.Argument.IsNull(radius, nameof(radius));
        Guard.ThrowIf.Argument.IsNull(center, nameof(center));
        Guard.ThrowIf.Argument.IsNull(color, nameof(color));

        Radius = radius;
        Center = center;
        Color = color;
    }

    /// <summary>
    /// радиус сферы
    /// </summary>
    [JsonProperty]
    public Distance Radius { get; }

    /// <summary>
    /// центр сферы
    /// </summary>
    [JsonProperty]
    public Position3D Center { get; }
        
    /// <summary>
    /// цвет сферы
    /// </summary>
    [JsonProperty]
    public Color Color { get; }

    /// <inheritdoc />
    public IEBimGraphic Move(Vector3D direction)
    {
        // Translation shifts only the centre; radius and colour are reused as they are.
        return new EBimSphere(Radius, Center + direction.ToPosition(), Color);
    }

    /// <inheritdoc />
    public IEBimGraphic Transform(Point3d.Matrix3d transformMatrix)
    {
        Guard.ThrowIf.Argument.IsNull(transformMatrix, nameof(transformMatrix));

        // Only the centre goes through the matrix and the radius is kept, so a scaling matrix
        // moves the sphere but does not resize it.
        return new EBimSphere(Radius, (Center.ToPoint3d() * transformMatrix).ToPosition(), Color);
    }

    /// <inheritdoc />
    public bool Equals(EBimSphere? other)
    {
        if (other == null)
        {
            return false;
        }

        if (ReferenceEquals(this, other))
        {
            return true;
        }

        // All three members must be equal; identical references have already returned true without
        // comparing them.
        return Radius.Equals(other.Radius) && Center.Equals(other.Center) && Color.Equals(other.Color);
    }

    /// <inheritdoc />
    public override bool Equals(object? obj)
    {
        if (obj == null)
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        return obj is EBimSphere other && Equals(other);
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        unchecked
        {
            // The same unchecked multiply-by-397-and-XOR fold as in the line, over the members
            // Equals compares, so equal spheres hash alike.
            var hashCode = Radius.GetHashCode();
            hashCode = (hashCode * 397) ^ Center.GetHashCode();
            hashCode = (hashCode * 397) ^ Color.GetHashCode();
            return hashCode;
        }
    }

    /// <inheritdoc />
    public int GetChecksum()
    {
        unchecked
        {
            // There is no base checksum here, so the radius seeds the value. The centre's X, Y, Z
            // and then the colour follow, and changing that order changes the result.
            var hashCode = Radius.GetValueInMm().Value.GetPersistentHashCode();
            hashCode = (hashCode * 397) ^ Center.X.GetValueInMm().Value.GetPersistentHashCode();
            hashCode = (hashCode * 397) ^ Center.Y.GetValueInMm().Value.GetPersistentHashCode();
            hashCode = (hashCode * 397) ^ Center.Z.GetValueInMm().Value.GetPersistentHashCode();
            hashCode = (hashCode * 397) ^ Color.GetChecksum();
            return hashCode;
        }
    }
}
