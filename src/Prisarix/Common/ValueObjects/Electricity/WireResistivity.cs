/*
 * Represents resistance per unit length of wire as a non-negative OhmPerMeter value. The internal
 * constructor rejects negative values, and TryCreate and CreateOrThrow are the public ways in, one
 * reporting failure and one throwing. Operators whose result can turn negative (subtraction,
 * negation, scaling by a plain double) return a raw OhmPerMeter, while those that stay
 * non-negative return a WireResistivity again. Multiplying by a Distance crosses into Resistance.
 */
using JetBrains.Annotations;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Extensions;
using System;

namespace Prisarix.Common.ValueObjects.Electricity
{
    [PublicAPI]
    public readonly partial struct WireResistivity : IEquatable<WireResistivity>
    {
        
        public static readonly WireResistivity Zero = new WireResistivity(OhmPerMeter.Zero);
        public static readonly WireResistivity Epsilon = new WireResistivity(OhmPerMeter.Epsilon);
        public static readonly WireResistivity MaxValue = new WireResistivity(OhmPerMeter.MaxValue);
        /// <summary>
        /// The lower bound equals Zero, since negative resistivities cannot be constructed.
        /// </summary>
        public static readonly WireResistivity MinValue = Zero;
        public static readonly WireResistivity Default = Zero;

        public readonly OhmPerMeter OhmPerMeter;

        /// <summary>
        /// Every WireResistivity-returning path goes through here, so the non-negativity check
        /// covers operators as well as the factory methods.
        /// </summary>
        internal WireResistivity(OhmPerMeter ohmPerMeter)
        {
            if (ohmPerMeter.LessThan(OhmPerMeter.Zero, OhmPerMeter.Zero))
            {
                throw new ArgumentOutOfRangeException(nameof(ohmPerMeter), ohmPerMeter, null);
            }
            OhmPerMeter = ohmPerMeter;
        }
        
        /// <summary>
        /// On failure the out value is MinValue, i.e. Zero, and false is returned instead of
        /// throwing.
        /// </summary>
        [MustUseReturnValue]
        public static bool TryCreate(OhmPerMeter ohmPerMeter, out WireResistivity wireResistivity)
        {
            if (ohmPerMeter.LessThan(OhmPerMeter.Zero, OhmPerMeter.Zero))
            {
                wireResistivity = MinValue;
                return false;
            }
            wireResistivity = new WireResistivity(ohmPerMeter);
            return true;
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException from the constructor for values LessThan reports as
        /// below zero.
        /// </summary>
        [MustUseReturnValue]
        public static WireResistivity CreateOrThrow(OhmPerMeter ohmPerMeter)
        {
            return new WireResistivity(ohmPerMeter);
        }

        /// <summary>
        /// Summing two non-negative values stays in range, so the result is rewrapped, though the
        /// constructor check still runs.
        /// </summary>
        public static WireResistivity operator +(WireResistivity left, WireResistivity right)
        {
            return new WireResistivity(left.OhmPerMeter + right.OhmPerMeter);
        }

        /// <summary>
        /// 2 minus 3 ohm per meter would be negative, so the difference is returned as a raw
        /// OhmPerMeter.
        /// </summary>
        public static OhmPerMeter operator -(WireResistivity left, WireResistivity right)
        {
            return left.OhmPerMeter - right.OhmPerMeter;
        }

        public static OhmPerMeter operator -(WireResistivity wireResistivity)
        {
            return -wireResistivity.OhmPerMeter;
        }

        public static OhmPerMeter operator +(WireResistivity wireResistivity, OhmPerMeter ohmPerMeter)
        {
            return wireResistivity.OhmPerMeter + ohmPerMeter;
        }

        public static OhmPerMeter operator +(OhmPerMeter ohmPerMeter, WireResistivity wireResistivity)
        {
            return ohmPerMeter + wireResistivity.OhmPerMeter;
        }

        public static OhmPerMeter operator -(WireResistivity wireResistivity, OhmPerMeter ohmPerMeter)
        {
            return wireResistivity.OhmPerMeter - ohmPerMeter;
        }

        public static OhmPerMeter operator -(OhmPerMeter ohmPerMeter, WireResistivity wireResistivity)
        {
            return ohmPerMeter - wireResistivity.OhmPerMeter;
        }

        /// <summary>
        /// A double scale may be negative, so the result is not wrapped; the NonNegativeScalar
        /// overloads below keep the type.
        /// </summary>
        public static OhmPerMeter operator *(WireResistivity wireResistivity, double scale)
        {
            return wireResistivity.OhmPerMeter * scale;
        }

        public static OhmPerMeter operator *(double scale, WireResistivity wireResistivity)
        {
            return scale * wireResistivity.OhmPerMeter;
        }

        public static WireResistivity operator *(WireResistivity wireResistivity, NonNegativeScalar ratio)
        {
            return new WireResistivity(wireResistivity.OhmPerMeter * (double)ratio);
        }

        public static WireResistivity operator *(NonNegativeScalar ratio, WireResistivity wireResistivity)
        {
            return new WireResistivity((double)ratio * wireResistivity.OhmPerMeter);
        }

        /// <summary>
        /// Ohm per meter times meters gives ohms, e.g. 0.5 ohm per meter over 4 m yields a
        /// Resistance of 2 ohm.
        /// </summary>
        public static Resistance operator *(WireResistivity wireResistivity, Distance distance)
        {
            return new Resistance(wireResistivity.OhmPerMeter * distance.Meter);
        }

        public static Resistance operator *(Distance distance, WireResistivity wireResistivity)
        {
            return new Resistance(distance.Meter * wireResistivity.OhmPerMeter);
        }

        /// <summary>
        /// Scales below 1e-05 in magnitude are rejected as zero; a negative scale gives a negative
        /// raw OhmPerMeter.
        /// </summary>
        public static OhmPerMeter operator /(WireResistivity wireResistivity, double scale)
        {
            if (scale.IsZero(1e-05)) throw new DivideByZeroException(nameof(scale));
            return wireResistivity.OhmPerMeter / scale;
        }

        /// <summary>
        /// Both operands are non-negative, so their ratio is passed to
        /// NonNegativeScalar.CreateOrThrow. A divisor equal to Zero within Epsilon throws first.
        /// </summary>
        public static NonNegativeScalar operator /(WireResistivity left, WireResistivity right)
        {
            if (right.Equals(Zero, Epsilon)) throw new DivideByZeroException(nameof(right));
            return ValueObjectsAccess.NonNegativeScalar.CreateOrThrow(left.OhmPerMeter / right.OhmPerMeter);
        }

        /// <summary>
        /// Returns false for null or other types and defers to the typed Equals overload for a
        /// boxed WireResistivity.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is WireResistivity wireResistivity)
            {
                return Equals(wireResistivity);
            }
            return false;
        }
    }
}
