/*
 * Box shape defined by length, width, height, centre, rotation and colour; GraphicObjects can hold
 * it as an IEBimGraphic. Move and Transform never alter the box. Each returns a new box whose
 * centre is shifted or mapped through a matrix, with sizes, rotation and colour kept. Equality and
 * GetHashCode compare the value objects directly. GetChecksum builds on EBimGraphic's rotation
 * checksum and reads every length in millimetres.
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
    public sealed class EBimBox : EBimGraphic, IEquatable<EBimBox>
    {
        /// <summary>
        /// The base constructor null-guards rotationAngles, so only the other five arguments are
        /// checked here.
        /// </summary>
        public EBimBox(Distance length, Distance width, Distance height, Position3D center, RotationAngles rotationAngles, Color color) : base(rotationAngles)
        {
            Guard.ThrowIf.Argument.IsNull(length, nameof(length));
            Guard.ThrowIf.Argument.IsNull(width, nameof(width));
            Guard.ThrowIf.Argument.IsNull(height, nameof(height));
            Guard.ThrowIf.Argument.IsNull(center, nameof(center));
            Guard.ThrowIf.Argument.IsNull(color, nameof(color));
            Length = length;
            Width = width;
            Height = height;
            Center = center;
            Color = color;
        }

        public Distance Length { get; }

        public Distance Width { get; }

        public Distance Height { get; }

        public Position3D Center { get; }

        public Color Color { get; }

        public override IEBimGraphic Move(Vector3D direction)
        {
            // The offset vector is converted to a position and added to Center. A move by (0, 0,
            // 0) yields an equal but separate box.
            return new EBimBox(Length, Width, Height, Center + direction.ToPosition(), RotationAngles, Color);
        }

        public override IEBimGraphic Transform(Matrix3d transformMatrix)
        {
            Guard.ThrowIf.Argument.IsNull(transformMatrix, nameof(transformMatrix));
            // Only the centre point is multiplied by the matrix. Even if the matrix rotates or
            // scales, RotationAngles, Length, Width and Height stay exactly as before.
            return new EBimBox(
                Length,
                Width,
                Height,
                (Center.ToPoint3d() * transformMatrix).ToPosition(),
                RotationAngles,
                Color);
        }

        public bool Equals(EBimBox other)
        {
            if (other == null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            // Rotation is part of value equality, so two boxes with the same size and place but
            // different angles are unequal.
            return Equals(Length, other.Length) 
                && Equals(Width, other.Width)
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

            return obj is EBimBox eBimBox 
                && Equals(eBimBox);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = Length.GetHashCode();
                hashCode = (hashCode * 397) ^ Width.GetHashCode();
                hashCode = (hashCode * 397) ^ Height.GetHashCode();
                hashCode = (hashCode * 397) ^ Center.GetHashCode();
                hashCode = (hashCode * 397) ^ Color.GetHashCode();
                hashCode = (hashCode * 397) ^ RotationAngles.GetHashCode();
                return hashCode;
            }
        }

        public override int GetChecksum()
        {
            // Starts from the rotation checksum, then folds in length, width, height, centre X, Y,
            // Z and colour in a fixed order; reordering these lines changes every checksum. With
            // every value zero, each step gives 0 * 397 ^ 0 and the result is 0.
            var hashCode = base.GetChecksum();
            hashCode = (hashCode * 397) ^ Length.GetValueInMm().Value.GetPersistentHashCode();
            hashCode = (hashCode * 397) ^ Width.GetValueInMm().Value.GetPersistentHashCode();
            hashCode = (hashCode * 397) ^ Height.GetValueInMm().Value.GetPersistentHashCode();
            hashCode = (hashCode * 397) ^ Center.X.GetValueInMm().Value.GetPersistentHashCode();
            hashCode = (hashCode * 397) ^ Center.Y.GetValueInMm().Value.GetPersistentHashCode();
            hashCode = (hashCode * 397) ^ Center.Z.GetValueInMm().Value.GetPersistentHashCode();
            hashCode = (hashCode * 397) ^ Color.GetChecksum();
            return hashCode;
        }
    }
}
