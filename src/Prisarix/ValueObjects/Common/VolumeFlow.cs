/*
 * Volume flow value object held in cubic metres per second, with factories and getters that
 * convert from and to cubic metres per hour and litres per second. Every factory and operator goes
 * through the private constructor, which guards against infinity and NaN; it makes no sign check.
 * Factories multiply by the two conversion constants and getters divide by them, so a round trip
 * returns the input up to floating-point rounding.
 */
using System;
using JetBrains.Annotations;
using Prisarix.Extensions;
using Prisarix.ValueObjects.Units;
using Prisarix.Guard;

namespace Prisarix.ValueObjects.Common
{
    [PublicAPI]
    public sealed class VolumeFlow : ValueInInternationalSystemOfUnits
    {
        /// <summary>
        /// Litres per second times this constant gives m3/s: 5 L/s becomes 0.005 m3/s.
        /// </summary>
        private const double FromLPerSecondToSi = (double) 1 / 1000;
        /// <summary>
        /// An hour has 3600 seconds, so 3600 m3/h times this constant gives 1 m3/s.
        /// </summary>
        private const double FromM3PerHourToSi = (double) 1 / 3600;
        private readonly double _valueInM3PerSecond;


        private VolumeFlow(double valueInM3PerSecond)
        {
            ThrowIf.Argument.IsInfinityOrNaN(valueInM3PerSecond, nameof(valueInM3PerSecond));
            _valueInM3PerSecond = valueInM3PerSecond;
        }

        public static VolumeFlow FromM3PerS(double valueInM3PerSecond)
        {
            return new VolumeFlow(valueInM3PerSecond);
        }

        public static VolumeFlow FromM3PerHour(double valueInM3PerHour)
        {
            return new VolumeFlow(valueInM3PerHour * FromM3PerHourToSi);
        }

        public static VolumeFlow FromLPerSecond(double valueInLPerSecond)
        {
            return new VolumeFlow(valueInLPerSecond * FromLPerSecondToSi);
        }

        protected internal override double ValueInSI => _valueInM3PerSecond;

        [Pure]
        public VolumeFlow Difference(VolumeFlow other)
        {
            ThrowIf.Argument.IsNull(other, nameof(other));
            // Gives the absolute difference: 2 and 0.5 m3/s give 1.5 in either order.
            return FromM3PerS(Math.Abs(_valueInM3PerSecond - other._valueInM3PerSecond));
        }

        public static VolumeFlow operator +(VolumeFlow first, VolumeFlow second)
        {
            ThrowIf.Argument.IsNull(second, nameof(second));
            ThrowIf.Argument.IsNull(first, nameof(first));
            return FromM3PerS(first!._valueInM3PerSecond + second!._valueInM3PerSecond);
        }

        public static VolumeFlow operator -(VolumeFlow first, VolumeFlow second)
        {
            ThrowIf.Argument.IsNull(second, nameof(second));
            ThrowIf.Argument.IsNull(first, nameof(first));
            return FromM3PerS(first!._valueInM3PerSecond - second!._valueInM3PerSecond);
        }

        public static VolumeFlow operator *(VolumeFlow first, double coefficient)
        {
            ThrowIf.Argument.IsNull(first, nameof(first));
            return FromM3PerS(first!._valueInM3PerSecond * coefficient);
        }

        public bool Equals(VolumeFlow volumeFlow, VolumeFlow epsilon)
        {
            ThrowIf.Argument.IsNull(epsilon, nameof(epsilon));
            ThrowIf.Argument.IsNull(volumeFlow, nameof(volumeFlow));
            // Inclusive tolerance comparison through the base class <= operator.
            return Difference(volumeFlow) <= epsilon;
        }

        /// <summary>
        /// Runs the same test as the inherited IsZero method, but as a property.
        /// </summary>
        public bool IzZero => _valueInM3PerSecond.IsZero();

        public CubicMeterPerSecond GetValueInM3PerSecond()
        {
            return new CubicMeterPerSecond(_valueInM3PerSecond);
        }

        public CubicMeterPerHour GetValueInM3PerHour()
        {
            // Dividing by 1/3600 multiplies by 3600, so 0.01 m3/s reads as 36 m3/h, up to
            // rounding.
            return new CubicMeterPerHour(_valueInM3PerSecond / FromM3PerHourToSi);
        }

        public LitersPerSecond GetValueInLPerSecond()
        {
            return new LitersPerSecond(_valueInM3PerSecond / FromLPerSecondToSi);
        }
    }
}
