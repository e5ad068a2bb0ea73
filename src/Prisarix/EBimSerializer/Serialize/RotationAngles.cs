/*
 * Rotations about the Z, Y and X axes, kept in that order in the constructor, equality, hash and
 * checksum. EBimGraphic stores one of these per shape and uses its checksum as the starting value
 * of every shape checksum. Any change to this fold therefore shifts every shape's checksum.
 */
using System;
using Prisarix.Common.Guard;
using Prisarix.ValueObjects.Common;

namespace Prisarix.EBimSerializer.Serialize
{
    [Serializable]
    public sealed class RotationAngles : IEquatable<RotationAngles>, IChecksumProvider
    {
        public RotationAngles(
            Angle zAxisRotationAngle,
            Angle yAxisRotationAngle,
            Angle xAxisRotationAngle)
        {
            Guard.ThrowIf.Argument.IsNull(zAxisRotationAngle, nameof(zAxisRotationAngle));
            Guard.ThrowIf.Argument.IsNull(yAxisRotationAngle, nameof(yAxisRotationAngle));
            Guard.ThrowIf.Argument.IsNull(xAxisRotationAngle, nameof(xAxisRotationAngle));
            ZAxisRotationAngle = zAxisRotationAngle;
            YAxisRotationAngle = yAxisRotationAngle;
            XAxisRotationAngle = xAxisRotationAngle;
        }

        public Angle ZAxisRotationAngle { get; }

        public Angle YAxisRotationAngle { get; }

        public Angle XAxisRotationAngle { get; }

        public bool Equals(RotationAngles other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // Delegates to the static object.Equals, which treats two null angles as equal and
            // otherwise calls Angle's own Equals.
            return Equals(ZAxisRotationAngle, other.ZAxisRotationAngle) && Equals(YAxisRotationAngle, other.YAxisRotationAngle) && Equals(XAxisRotationAngle, other.XAxisRotationAngle);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            return obj is RotationAngles angles && Equals(angles);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = ZAxisRotationAngle.GetHashCode();
                hashCode = (hashCode * 397) ^ YAxisRotationAngle.GetHashCode();
                hashCode = (hashCode * 397) ^ XAxisRotationAngle.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// Uses each angle's value in radians instead of Angle.GetHashCode, so the result depends
        /// only on the stored numbers. With all three angles at zero, every step gives 0 * 397 ^ 0,
        /// so the checksum is 0.
        /// </summary>
        public int GetChecksum()
        {
            var hashCode = ZAxisRotationAngle.GetValueInRadians().Value.GetPersistentHashCode();
            hashCode = (hashCode * 397) ^ YAxisRotationAngle.GetValueInRadians().Value.GetPersistentHashCode();
            hashCode = (hashCode * 397) ^ XAxisRotationAngle.GetValueInRadians().Value.GetPersistentHashCode();
            return hashCode;
        }
    }
}
