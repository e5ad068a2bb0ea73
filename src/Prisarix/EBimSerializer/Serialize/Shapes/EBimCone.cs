/*
 * Cone shape given by bottom radius, top radius, height, centre, rotation and colour;
 * GraphicObjects can hold it as an IEBimGraphic. Move and Transform leave this cone untouched and
 * return a new one. The new cone's centre is offset or multiplied by a matrix, and its radii,
 * height, rotation and colour are carried over. GetHashCode uses the runtime hashes of the value
 * objects. GetChecksum seeds with the base rotation checksum and reads all distances in
 * millimetres, so only the stored numbers count.
 */
using System;
using Prisarix.Common.Guard;
using Prisarix.EBimSerializer.Serialize.Extensions;
using Prisarix.Geometry.Objects;
using Prisarix.Utils.Point3d;
using Prisarix.ValueObjects.Common;

namespace Prisarix.EBimSerializer.Serialize.Shapes
{
    [Serializable]
    public sealed class EBimCone : EBimGraphic, IEquatable<EBimCone>
    {
        /// <summary>
        /// Only the five arguments this class stores are guarded here; EBimGraphic guards
        /// rotationAngles.
        /// </summary>
        public EBimCone(Distance bottomRadius, Distance topRadius, Distance height, Position3D center, RotationAngles rotationAngles, Color color) : base(rotationAngles)
        {
            Guard.ThrowIf.Argument.IsNull(bottomRadius, nameof(bottomRadius));
            Guard.ThrowIf.Argument.IsNull(topRadius, nameof(topRadius));
            Guard.ThrowIf.Argument.IsNull(height, nameof(height));
            Guard.ThrowIf.Argument.IsNull(center, nameof(center));
            Guard.ThrowIf.Argument.IsNull(color, nameof(color));
            BottomRadius = bottomRadius;
            TopRadius = topRadius;
            Height = height;
            Center = center;
            Color = color;
        }

        public Distance BottomRadius { get; }

        public Distance TopRadius { get; }

        public Distance Height { get; }

        public Position3D Center { get; }

        public Color Color { get; }

        public override IEBimGraphic Move(Vector3D direction)
        {
            // The direction is turned into a position and added to Center, so a zero vector gives
            // an equal copy.
            return new EBimCone(BottomRadius, TopRadius, Height, Center + direction.ToPosition(), RotationAngles, Color);
        }

        public override IEBimGraphic Transform(Matrix3d transformMatrix)
        {
            Guard.ThrowIf.Argument.IsNull(transformMatrix, nameof(transformMatrix));
            // Only Center passes through the matrix. A matrix that also rotates or scales leaves
            // BottomRadius, TopRadius, Height and RotationAngles unchanged.
            return new EBimCone(
                BottomRadius,
                TopRadius,
                Height,
                (Center.ToPoint3d() * transformMatrix).ToPosition(),
                RotationAngles,
                Color);
        }

        public bool Equals(EBimCone other)
        {
            if (other == null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            // The radii are compared in their own positions, so swapping bottom and top radius
            // makes two cones unequal unless both radii are equal.
            return Equals(BottomRadius, other.BottomRadius)
                && Equals(TopRadius, other.TopRadius)
                && Equals(Height, other.Height)
                && Equals(Center, other.Center)
                && Equals(Color, other.Color)
                && Equals(RotationAngles, other.RotationAngles);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            return obj is EBimCone eBimCone 
                && Equals(eBimCone);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Overflow from the 397 multiplications wraps inside unchecked. The fold order
                // matches the order of the equality checks.
                var hashCode = BottomRadius.GetHashCode();
                hashCode = (hashCode * 397) ^ TopRadius.GetHashCode();
                hashCode = (hashCode * 397) ^ Height.GetHashCode();
                hashCode = (hashCode * 397) ^ Center.GetHashCode();
                hashCode = (hashCode * 397) ^ Color.GetHashCode();
                hashCode = (hashCode * 397) ^ RotationAngles.GetHashCode();
                return hashCode;
            }
        }

        public override int GetChecksum()
        {
            // Folds rotation, bottom radius, top radius, height, centre X, Y, Z and colour in that
            // order. Because the two radii sit at different steps, swapping them changes the
            // checksum unless they are equal. A cone with all values zero yields 0.
            var hashCode = base.GetChecksum();
            hashCode = (hashCode * 397) ^ BottomRadius.GetValueInMm().Value.GetPersistentHashCode();
            hashCode = (hashCode * 397) ^ TopRadius.GetValueInMm().Value.GetPersistentHashCode();
            hashCode = (hashCode * 397) ^ Height.GetValueInMm().Value.GetPersistentHashCode();
            hashCode = (hashCode * 397) ^ Center.X.GetValueInMm().Value.GetPersistentHashCode();
            hashCode = (hashCode * 397) ^ Center.Y.GetValueInMm().Value.GetPersistentHashCode();
            hashCode = (hashCode * 397) ^ Center.Z.GetValueInMm().Value.GetPersistentHashCode();
            hashCode = (hashCode * 397) ^ Color.GetChecksum();
            return hashCode;
        }
    }
}
