/*
 * Represents a coloured line between two 3D positions, with rotation angles passed to the
 * EBimGraphic base and get-only properties. Move and Transform leave the instance as it is and
 * return a new line with shifted or matrix-transformed end points, keeping the same rotation
 * angles and colour. Equality and GetHashCode use both points, colour and rotation angles.
 * GetChecksum folds the base checksum, the six coordinates and the colour checksum into one
 * integer.
 */
using System;
using Prisarix.EBimSerializer.Serialize.Extensions;
using Prisarix.Geometry.Objects;
using Prisarix.Utils;
using Newtonsoft.Json;
using Point3d = Prisarix.Utils.Point3d;

// ReSharper disable once CheckNamespace
namespace Prisarix.EBimSerializer.Serialize.Shapes
{
    /// <summary>
    /// линия
    /// </summary>
    [Serializable]
    public sealed class EBimLine : EBimGraphic, IEquatable<EBimLine>
    {
        /// <inheritdoc />
        public EBimLine(Position3D firstPoint,
                     Position3D secondPoint,
                     RotationAngles rotationAngles,
                     Color color) 
            : base(rotationAngles)
        {
            // Null points or colour are rejected before any property is set; rotationAngles is
            // handed to the base constructor.
            Guard.ThrowIf.Argument.IsNull(firstPoint, nameof(firstPoint));
            Guard.ThrowIf.Argument.IsNull(secondPoint, nameof(secondPoint));
            Guard.ThrowIf.Argument.IsNull(color, nameof(color));

            FirstPoint = firstPoint;
            SecondPoint = secondPoint;
            Color = color;
        }

        /// <summary>
        /// первая точка
        /// </summary>
        [JsonProperty]
        // ReSharper disable once MemberCanBePrivate.Global
        public Position3D FirstPoint { get; }

        /// <summary>
        /// вторая точка
        /// </summary>
        [JsonProperty]
        // ReSharper disable once MemberCanBePrivate.Global
        public Position3D SecondPoint { get; }

        /// <summary>
        /// цвет
        /// </summary>
        [JsonProperty]
        // ReSharper disable once MemberCanBePrivate.Global
        public Color Color { get; }

        /// <inheritdoc />
        public override IEBimGraphic Move(Vector3D direction)
        {
            // The direction is converted to a position and added to both end points. For example,
            // (0,0,0)-(1,0,0) moved by (0,2,0) becomes (0,2,0)-(1,2,0).
            return new EBimLine(FirstPoint + direction.ToPosition(), SecondPoint + direction.ToPosition(), RotationAngles, Color);
        }

        /// <inheritdoc />
        public override IEBimGraphic Transform(Point3d.Matrix3d transformMatrix)
        {
            Guard.ThrowIf.Argument.IsNull(transformMatrix, nameof(transformMatrix));

            // Only the end points pass through the matrix; RotationAngles and Color are copied as
            // they are into the new line.
            var firstPoint = (FirstPoint.ToPoint3d() * transformMatrix).ToPosition();
            var secondPoint = (SecondPoint.ToPoint3d() * transformMatrix).ToPosition();

            return new EBimLine(firstPoint, secondPoint, RotationAngles, Color);
        }

        public bool Equals(EBimLine? other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Equality is member-wise, so two distinct lines with the same points, colour and
            // rotation are equal. Swapping the two points gives an unequal line.
            return FirstPoint.Equals(other.FirstPoint) 
                && SecondPoint.Equals(other.SecondPoint)
                && Color.Equals(other.Color)
                && RotationAngles.Equals(other.RotationAngles);
        }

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

            return obj is EBimLine other && Equals(other);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = FirstPoint.GetHashCode();
                // The multiply-by-397-then-XOR fold runs unchecked, so overflow wraps instead of
                // throwing. It combines the same four members that Equals compares, which keeps
                // equal lines at equal hash codes.
                hashCode = (hashCode * 397) ^ SecondPoint.GetHashCode();
                hashCode = (hashCode * 397) ^ Color.GetHashCode();
                hashCode = (hashCode * 397) ^ RotationAngles.GetHashCode();
                return hashCode;
            }
        }

        public override int GetChecksum()
        {
            unchecked
            {
                // Starts from base.GetChecksum, then feeds in each coordinate through
                // GetPersistentHashCode of its GetValueInMm value rather than through the object's
                // GetHashCode.
                var hashCode = base.GetChecksum();
                hashCode = (hashCode * 397) ^ FirstPoint.X.GetValueInMm().Value.GetPersistentHashCode();
                hashCode = (hashCode * 397) ^ FirstPoint.Y.GetValueInMm().Value.GetPersistentHashCode();
                hashCode = (hashCode * 397) ^ FirstPoint.Z.GetValueInMm().Value.GetPersistentHashCode();
                hashCode = (hashCode * 397) ^ SecondPoint.X.GetValueInMm().Value.GetPersistentHashCode();
                hashCode = (hashCode * 397) ^ SecondPoint.Y.GetValueInMm().Value.GetPersistentHashCode();
                hashCode = (hashCode * 397) ^ SecondPoint.Z.GetValueInMm().Value.GetPersistentHashCode();
                hashCode = (hashCode * 397) ^ Color.GetChecksum();
                return hashCode;
            }
        }
    }
}
