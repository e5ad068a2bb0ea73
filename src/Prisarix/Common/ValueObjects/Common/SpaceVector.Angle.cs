/*
 * Computes the cosine of the angle between two vectors from their metre components: the dot
 * product divided by the product of the two lengths. Because the result is clamped, callers can
 * pass it to Math.Acos without their own range check.
 */
using System;
using JetBrains.Annotations;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;

namespace Prisarix.Common.ValueObjects.Common
{
    public readonly partial struct SpaceVector
    {
        /// <summary>
        /// Cosine of the angle between the vectors, kept within [-1, 1] against rounding; a zero
        /// vector gives 1 (no angle).
        /// </summary>
        [Pure]
        public double CosAngleTo(in SpaceVector other)
        {
            var x1 = ValueObjectsAccess.Meter.ValueInMeter(X);
            var y1 = ValueObjectsAccess.Meter.ValueInMeter(Y);
            var z1 = ValueObjectsAccess.Meter.ValueInMeter(Z);
            var x2 = ValueObjectsAccess.Meter.ValueInMeter(other.X);
            var y2 = ValueObjectsAccess.Meter.ValueInMeter(other.Y);
            var z2 = ValueObjectsAccess.Meter.ValueInMeter(other.Z);
            var lengths = Math.Sqrt(x1 * x1 + y1 * y1 + z1 * z1) * Math.Sqrt(x2 * x2 + y2 * y2 + z2 * z2);
            // When either vector has zero length the product is 0, and 0/0 would give NaN, so 1 is
            // returned instead.
            if (lengths == 0)
            {
                return 1;
            }

            var cos = (x1 * x2 + y1 * y2 + z1 * z2) / lengths;
            // Rounding can push the quotient just past 1, for example for parallel vectors, and
            // Math.Acos of that is NaN; as a check, (1,0,0) and (0,2,0) give 0/2 = 0.
            return Math.Max(-1, Math.Min(1, cos));
        }
    }
}
