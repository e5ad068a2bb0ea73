/*
 * Represents a pressure in pascals and accepts any finite value, including negatives, since only
 * NaN and infinity are rejected. Values come in through FromPa or FromkPa, and every arithmetic
 * operator builds its result through the same guarded constructor. Dividing by a Distance passes
 * the result to PressurePerUnit. Equals compares within a tolerance using Difference.
 */
using Guard;
using JetBrains.Annotations;
using Prisarix.ValueObjects.Common;
using Prisarix.ValueObjects.Units;

namespace Prisarix.ValueObjects.Piping
{
    [PublicAPI]
    public sealed class Pressure : ValueInInternationalSystemOfUnits
    {
        private readonly double _valueInPa;
        /// <summary>
        /// Scale between kilopascals and pascals, used by FromkPa and GetValueInkPa.
        /// </summary>
        private const int PaInkPa = 1000;

        private Pressure(double valueInPa)
        {
            ThrowIf.Argument.IsInfinityOrNaN(valueInPa, nameof(valueInPa));
            _valueInPa = valueInPa;
        }

        public static Pressure FromPa(double valueInPa)
        {
            return new Pressure(valueInPa);
        }

        /// <summary>
        /// For example, 2.5 kPa becomes 2500 Pa.
        /// </summary>
        public static Pressure FromkPa(double valueInkPa)
        {
            return FromPa(valueInkPa * PaInkPa);
        }

        protected internal override double ValueInSI => _valueInPa;

        /// <summary>
        /// Returns a non-negative gap by subtracting the smaller value from the larger, e.g. 100 Pa
        /// and 300 Pa give 200 Pa in either order. Equal values give zero.
        /// </summary>
        [Pure]
        public Pressure Difference(Pressure other)
        {
            return this > other ? this - other : other - this;
        }

        public static Pressure operator +(Pressure first, Pressure second)
        {
            ThrowIf.Argument.IsNull(second, nameof(second));
            ThrowIf.Argument.IsNull(first, nameof(first));
            return FromPa(first._valueInPa + second._valueInPa);
        }

        public static Pressure operator -(Pressure first, Pressure second)
        {
            ThrowIf.Argument.IsNull(second, nameof(second));
            ThrowIf.Argument.IsNull(first, nameof(first));
            return FromPa(first._valueInPa - second._valueInPa);
        }

        public static Pressure operator *(Pressure first, double second)
        {
            ThrowIf.Argument.IsNull(first, nameof(first));
            return new Pressure(first._valueInPa * second);
        }

        public static Pressure operator /(Pressure pressure, double factor)
        {
            ThrowIf.Argument.IsNull(pressure, nameof(pressure));
            return FromPa(pressure._valueInPa / factor);
        }

        /// <summary>
        /// Plain ratio of two pressures. A zero divisor follows double division rules instead of
        /// throwing.
        /// </summary>
        public static double operator /(Pressure first, Pressure second)
        {
            ThrowIf.Argument.IsNull(second, nameof(second));
            ThrowIf.Argument.IsNull(first, nameof(first));
            return first.ValueInSI / second.ValueInSI;
        }

        /// <summary>
        /// The result goes through PressurePerUnit.FromPaPerM, so the quotient must pass its
        /// PositiveOrZero check; e.g. -500 Pa over 10 m throws.
        /// </summary>
        public static PressurePerUnit operator /(Pressure pressure, Common.Distance length)
        {
            ThrowIf.Argument.IsNull(length, nameof(length));
            ThrowIf.Argument.IsNull(pressure, nameof(pressure));
            return PressurePerUnit.FromPaPerM(pressure.ValueInSI / length.ValueInSI);
        }

        /// <summary>
        /// True when Difference is at most epsilon, e.g. 1000 Pa and 1003 Pa with epsilon 5 Pa.
        /// </summary>
        public bool Equals(Pressure pressure, Pressure epsilon)
        {
            ThrowIf.Argument.IsNull(epsilon, nameof(epsilon));
            ThrowIf.Argument.IsNull(pressure, nameof(pressure));
            return Difference(pressure) <= epsilon;
        }

        public Pascal GetValueInPa()
        {
            return new Pascal(_valueInPa);
        }

        /// <summary>
        /// For example, 2500 Pa returns 2.5 kPa.
        /// </summary>
        public KiloPascal GetValueInkPa()
        {
            return new KiloPascal(_valueInPa / PaInkPa);
        }
    }
}
