/*
 * Represents electrical resistance in ohms as an immutable, finite, non-negative value. All
 * arithmetic, including products and ratios of two resistances, returns a new Resistance through
 * FromOhms, so every result meets the same finite and non-negative check. Equals compares within a
 * tolerance that is itself given as a Resistance.
 */
using System;
using JetBrains.Annotations;
using Prisarix.ValueObjects.Common;
using ThrowIf = Guard.ThrowIf;

namespace Prisarix.ValueObjects.Electricity
{
    /// <summary>
    ///     Электрическое сопротивление.
    /// </summary>
    /// <remarks>
    ///     Количественная характеристика свойства электрической цепи, участка цепи, являющегося мерой противодействия электрическому току.
    /// </remarks>
    [PublicAPI]
    public sealed class Resistance : ValueInInternationalSystemOfUnits
    {
        #region Private readonly fields

        private readonly Double _valueInOhms;

        #endregion

        #region Constructors

        private Resistance(Double valueInOhms)
        {
            ThrowIf.Argument.IsInfinityOrNaN(valueInOhms, nameof(valueInOhms));
            // A negative coefficient in multiplication or division therefore fails here rather
            // than producing a negative resistance.
            ThrowIf.Argument.Negative(valueInOhms, nameof(valueInOhms));

            _valueInOhms = valueInOhms;
        }

        #endregion

        #region Public methods

        [PublicAPI]
        public static Resistance FromOhms(Double valueInOhms)
            => new Resistance(valueInOhms);

        #endregion

        #region Arithmetic operations

        public static Resistance operator *(Resistance first, Resistance second)
        {
            ThrowIf.Argument.IsNull(second, nameof(second));
            ThrowIf.Argument.IsNull(first, nameof(first));

            // The product stays in the Resistance type and is not converted: 2 Ω × 3 Ω yields a
            // Resistance of 6.
            return FromOhms(first.ValueInSI * second.ValueInSI);
        }

        public static Resistance operator *(Resistance first, Double coefficient)
        {
            ThrowIf.Argument.IsNull(first, nameof(first));

            // 10 Ω × 1.2 gives 12 Ω.
            return FromOhms(first.ValueInSI * coefficient);
        }

        public static Resistance operator +(Resistance first, Resistance second)
        {
            ThrowIf.Argument.IsNull(second, nameof(second));
            ThrowIf.Argument.IsNull(first, nameof(first));

            return FromOhms(first.ValueInSI + second.ValueInSI);
        }

        public static Resistance operator /(Resistance first, Resistance second)
        {
            ThrowIf.Argument.IsNull(second, nameof(second));
            ThrowIf.Argument.IsNull(first, nameof(first));

            // The ratio is also returned as a Resistance: 6 Ω / 2 Ω gives 3. A zero divisor yields
            // infinity or NaN, which throws in the constructor.
            return FromOhms(first.ValueInSI / second.ValueInSI);
        }

        public static Resistance operator /(Resistance first, Double coefficient)
        {
            ThrowIf.Argument.IsNull(first, nameof(first));

            // 12 Ω / 4 gives 3 Ω. Dividing by zero gives infinity or NaN, which throws.
            return FromOhms(first.ValueInSI / coefficient);
        }

        #endregion

        #region ValueInInternationalSystemOfUnits members

        protected internal override Double ValueInSI => _valueInOhms;

        #endregion

        #region Equality members

        public Boolean Equals(Resistance other, Resistance epsilon)
        {
            ThrowIf.Argument.IsNull(epsilon, nameof(epsilon));
            ThrowIf.Argument.IsNull(other, nameof(other));

            // Compares in ohms against the tolerance: 10 Ω and 10.05 Ω with epsilon 0.1 Ω are
            // equal.
            return Math.Abs(ValueInSI - other.ValueInSI) <= epsilon.ValueInSI;
        }

        #endregion

        #region Conversion methods

        public Prisarix.ValueObjects.Units.Ohm GetValueInOhms()
            => new Prisarix.ValueObjects.Units.Ohm(_valueInOhms);

        #endregion
    }
}
