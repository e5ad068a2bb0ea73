/*
 * Wraps a Kelvin value that must not be negative; the internal constructor enforces this and the
 * factories go through it. Operators that keep the result non-negative, adding two temperatures
 * and scaling by a NonNegativeScalar, return a Temperature. Differences, negation, mixed
 * arithmetic with a raw Kelvin and scaling by a double return Kelvin. Dividing two temperatures
 * gives a NonNegativeScalar.
 */
using System;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Extensions;
using JetBrains.Annotations;

namespace Prisarix.Common.ValueObjects.Common
{
    [PublicAPI]
    public readonly partial struct Temperature : IEquatable<Temperature>
    {
        public static readonly Temperature Zero = new Temperature(Kelvin.Zero);

        public static readonly Temperature MaxValue = new Temperature(Kelvin.MaxValue);

        public static readonly Temperature MinValue = Zero;

        public static readonly Temperature Default = Zero;

        public static readonly Temperature Epsilon = new Temperature(Kelvin.Epsilon);

        public readonly Kelvin Kelvin;

        internal Temperature(Kelvin kelvin)
        {
            // Only a value below zero is rejected, so Kelvin.Zero is accepted.
            if (kelvin.LessThan(Kelvin.Zero, Kelvin.Zero))
            {
                throw new ArgumentOutOfRangeException(nameof(kelvin), kelvin, default);
            }

            Kelvin = kelvin;
        }

        /// <summary>
        /// On failure temperature is set to MinValue (Zero), a valid value, so callers must check
        /// the bool.
        /// </summary>
        [MustUseReturnValue]
        public static bool TryCreate(Kelvin kelvin, out Temperature temperature)
        {
            if (kelvin.LessThan(Kelvin.Zero, Kelvin.Zero))
            {
                temperature = MinValue;
                return false;
            }

            temperature = new Temperature(kelvin);
            return true;
        }

        [MustUseReturnValue]
        public static Temperature CreateOrThrow(Kelvin kelvin) => new Temperature(kelvin);

        /// <summary>
        /// Adding two non-negative Kelvin values cannot go below zero, so the result stays a
        /// Temperature.
        /// </summary>
        public static Temperature operator +(Temperature left, Temperature right)
        {
            return new Temperature(left.Kelvin + right.Kelvin);
        }

        /// <summary>
        /// Returns Kelvin because the difference can be negative: 300 K − 310 K = −10 K.
        /// </summary>
        public static Kelvin operator -(Temperature left, Temperature right)
        {
            return left.Kelvin - right.Kelvin;
        }


        public static Kelvin operator -(Temperature temperature)
        {
            return -temperature.Kelvin;
        }

        /// <summary>
        /// Mixing with a raw Kelvin returns Kelvin, since that operand may be negative.
        /// </summary>
        public static Kelvin operator +(Temperature temperature, Kelvin kelvin)
        {
            return temperature.Kelvin + kelvin;
        }

        public static Kelvin operator +(Kelvin kelvin, Temperature temperature)
        {
            return kelvin + temperature.Kelvin;
        }

        public static Kelvin operator -(Temperature temperature, Kelvin kelvin)
        {
            return temperature.Kelvin - kelvin;
        }

        public static Kelvin operator -(Kelvin kelvin, Temperature temperature)
        {
            return kelvin - temperature.Kelvin;
        }

        public static Kelvin operator *(Temperature temperature, double scale)
        {
            return temperature.Kelvin * scale;
        }

        public static Kelvin operator *(double scale, Temperature temperature)
        {
            return scale * temperature.Kelvin;
        }

        /// <summary>
        /// Scaling by a non-negative ratio keeps the value valid: 300 K × 0.5 = 150 K.
        /// </summary>
        public static Temperature operator *(Temperature temperature, NonNegativeScalar ratio)
        {
            return new Temperature(temperature.Kelvin * (double)ratio);
        }

        public static Temperature operator *(NonNegativeScalar ratio, Temperature temperature)
        {
            return new Temperature((double)ratio * temperature.Kelvin);
        }

        /// <summary>
        /// Any scale within 1e-5 of zero throws DivideByZeroException.
        /// </summary>
        public static Kelvin operator /(Temperature temperature, double scale)
        {
            if (scale.IsZero(1e-5))
                throw new DivideByZeroException(nameof(scale));

            return temperature.Kelvin / scale;
        }

        /// <summary>
        /// Throws when right lies within Epsilon of Zero. Otherwise, for example, 600 K ÷ 300 K =
        /// 2.
        /// </summary>
        public static NonNegativeScalar operator /(Temperature left, Temperature right)
        {
            if (right.Equals(Zero, Epsilon))
                throw new DivideByZeroException(nameof(right));

            return ValueObjectsAccess.NonNegativeScalar.CreateOrThrow(left.Kelvin / right.Kelvin);
        }

        /// <summary>
        /// Delegates to the typed Equals and gives false for any other type.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is Temperature d)
            {
                return Equals(d);
            }

            return false;
        }
    }
}
