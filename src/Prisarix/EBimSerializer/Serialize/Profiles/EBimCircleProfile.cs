/*
 * Describes a circular cross-section profile by center, radius and color. Two profiles are
 * compared with a 1 mm tolerance on geometry and exact equality on color. GetHashCode and
 * GetChecksum fold the same three values with the multiplier 397. GetChecksum instead works on
 * millimetre values, hashed through GetPersistentHashCode, together with the color's own checksum.
 */
using Prisarix.Geometry.Objects;
using Prisarix.ValueObjects.Common;
using System;

namespace Prisarix.EBimSerializer.Serialize.Profiles
{
    [Serializable]
    public sealed class EBimCircleProfile : IEBimProfile, IChecksumProvider, IEquatable<EBimCircleProfile>
    {
        public Position2D Center { get; }
        public Distance Radius { get; }
        public Color Color { get; }

        /// <summary>
        /// All three values are required, and a null for any of them throws before anything is
        /// stored.
        /// </summary>
        public EBimCircleProfile (Position2D center, Distance radius, Color color)
        {
            Guard.ThrowIf.Argument.IsNull (center, nameof (center));
            Guard.ThrowIf.Argument.IsNull (radius, nameof (radius));
            Guard.ThrowIf.Argument.IsNull (color, nameof (color));
            Center = center;
            Radius = radius;
            Color = color;
        }

        public bool Equals (EBimCircleProfile other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals (this, other))
            {
                return true;
            }
            // Center and radius count as equal when they lie within 1 mm, so a radius of 100.0 mm
            // matches 100.8 mm. Colors must be equal by Equals.
            return Center.Equals (other.Center, Distance.FromMm (1))
                && Radius.Equals (other.Radius, Distance.FromMm (1))
                && Equals (Color, other.Color);
        }

        public override bool Equals (object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals (this, obj))
            {
                return true;
            }
            return obj is EBimCircleProfile profile && Equals (profile);
        }

        public override int GetHashCode ()
        {
            int hash = Center.GetHashCode ();
            hash = (hash * 397) ^ Radius.GetHashCode ();
            hash = (hash * 397) ^ Color.GetHashCode ();
            return hash;
        }

        public int GetChecksum ()
        {
            // Each step multiplies the running hash by 397 and XORs in the next value: the X hash,
            // then Y, then the radius, then the color checksum. Int overflow wraps in the default
            // unchecked context.
            int hash = (Center.X.GetValueInMm ().Value.GetPersistentHashCode () * 397) ^ Center.Y.GetValueInMm ().Value.GetPersistentHashCode ();
            hash = (hash * 397) ^ Radius.GetValueInMm ().Value.GetPersistentHashCode ();
            hash = (hash * 397) ^ Color.GetChecksum ();
            return hash;
        }
    }
}
