/*
 * Wraps a MeterPerSecond that must not be negative; the internal constructor checks this and
 * TryCreate and CreateOrThrow both rely on it. An operator returns Speed only when its result
 * cannot be negative, that is adding two speeds or scaling by a NonNegativeScalar. Differences,
 * negation and scaling by a double return the raw MeterPerSecond. Multiplying by a Time gives a
 * Distance, and dividing two speeds gives a NonNegativeScalar.
 */
using System;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Extensions;
using JetBrains.Annotations;

namespace Prisarix.Common.ValueObjects.Common
{
    [PublicAPI]
    public readonly partial struct Speed : IEquatable<Speed>
    {
        public static readonly Speed Zero = new Speed(MeterPerSecond.Zero);

        public static readonly Speed MaxValue = new Speed(MeterPerSecond.MaxValue);

        public static readonly Speed MinValue = Zero;

        public static readonly Speed Default = Zero;

        public static readonly Speed Epsilon = new Speed(MeterPerSecond.Epsilon);

        public readonly MeterPerSecond MeterPerSecond;

        internal Speed(MeterPerSecond meterPerSecond)
        {
            // Only a value below zero is rejected, so MeterPerSecond.Zero itself is a valid speed.
            if (meterPerSecond.LessThan(MeterPerSecond.Zero, MeterPerSecond.Zero))
            {
                throw new ArgumentOutOfRangeException(nameof(meterPerSecond), meterPerSecond, default);
            }

            MeterPerSecond = meterPerSecond;
        }

        /// <summary>
        /// A rejected input leaves speed set to MinValue, which is a valid Zero speed, so the bool
        /// result is the only sign of failure.
        /// </summary>
        [MustUseReturnValue]
        public static bool TryCreate(MeterPerSecond meterPerSecond, out Speed speed)
        {
            if (meterPerSecond.LessThan(MeterPerSecond.Zero, MeterPerSecond.Zero))
            {
                speed = MinValue;
                return false;
            }

            speed = new Speed(meterPerSecond);
            return true;
        }

        [MustUseReturnValue]
        public static Speed CreateOrThrow(MeterPerSecond meterPerSecond) => new Speed(meterPerSecond);

        /// <summary>
        /// The sum of two non-negative speeds stays non-negative, so it can be wrapped back into a
        /// Speed.
        /// </summary>
        public static Speed operator +(Speed left, Speed right)
        {
            return new Speed(left.MeterPerSecond + right.MeterPerSecond);
        }

        /// <summary>
        /// Returns the raw unit because the difference can be negative: 3 m/s − 5 m/s = −2 m/s.
        /// </summary>
        public static MeterPerSecond operator -(Speed left, Speed right)
        {
            return left.MeterPerSecond - right.MeterPerSecond;
        }


        public static MeterPerSecond operator -(Speed speed)
        {
            return -speed.MeterPerSecond;
        }

        public static MeterPerSecond operator +(Speed speed, MeterPerSecond meterPerSecond)
        {
            return speed.MeterPerSecond + meterPerSecond;
        }

        public static MeterPerSecond operator +(MeterPerSecond meterPerSecond, Speed speed)
        {
            return meterPerSecond + speed.MeterPerSecond;
        }

        public static MeterPerSecond operator -(Speed speed, MeterPerSecond meterPerSecond)
        {
            return speed.MeterPerSecond - meterPerSecond;
        }

        public static MeterPerSecond operator -(MeterPerSecond meterPerSecond, Speed speed)
        {
            return meterPerSecond - speed.MeterPerSecond;
        }

        /// <summary>
        /// A double scale may be negative, so the product is left as MeterPerSecond rather than
        /// passed through the range check.
        /// </summary>
        public static MeterPerSecond operator *(Speed speed, double scale)
        {
            return speed.MeterPerSecond * scale;
        }

        public static MeterPerSecond operator *(double scale, Speed speed)
        {
            return scale * speed.MeterPerSecond;
        }

        /// <summary>
        /// The ratio is cast to double, and a non-negative speed times a non-negative ratio stays
        /// valid: 4 m/s × 0.5 = 2 m/s.
        /// </summary>
        public static Speed operator *(Speed speed, NonNegativeScalar ratio)
        {
            return new Speed(speed.MeterPerSecond * (double)ratio);
        }

        public static Speed operator *(NonNegativeScalar ratio, Speed speed)
        {
            return new Speed((double)ratio * speed.MeterPerSecond);
        }

        /// <summary>
        /// Multiplies the raw units and wraps the product in a Distance, so 2 m/s × 3 s gives 6 m.
        /// </summary>
        public static Distance operator *(Speed speed, Time time)
        {
            var meter = speed.MeterPerSecond * time.Second;
            return new Distance(meter);
        }

        public static Distance operator *(Time time, Speed speed)
        {
            var meter = time.Second * speed.MeterPerSecond;
            return new Distance(meter);
        }

        /// <summary>
        /// Any scale within 1e-5 of zero throws DivideByZeroException.
        /// </summary>
        public static MeterPerSecond operator /(Speed speed, double scale)
        {
            if (scale.IsZero(1e-5))
                throw new DivideByZeroException(nameof(scale));

            return speed.MeterPerSecond / scale;
        }

        /// <summary>
        /// Throws when right lies within Epsilon of Zero. Two non-negative speeds give a
        /// non-negative quotient, for example 6 m/s ÷ 2 m/s = 3.
        /// </summary>
        public static NonNegativeScalar operator /(Speed left, Speed right)
        {
            if (right.Equals(Zero, Epsilon))
                throw new DivideByZeroException(nameof(right));

            return ValueObjectsAccess.NonNegativeScalar.CreateOrThrow(left.MeterPerSecond / right.MeterPerSecond);
        }

        /// <summary>
        /// Delegates to the typed Equals and gives false for any other type.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is Speed d)
            {
                return Equals(d);
            }

            return false;
        }
    }
}
