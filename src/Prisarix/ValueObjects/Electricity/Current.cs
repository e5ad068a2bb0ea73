/*
 * Wraps a current in amperes that must be finite and non-negative. FromAmperes is the only way to
 * create one, because the constructor is private and validates once. GetValueInAmperes returns the
 * value in an Amper struct.
 */
using Guard;
using JetBrains.Annotations;
using Prisarix.ValueObjects.Common;
using Prisarix.ValueObjects.Units;
using System;

namespace Prisarix.ValueObjects.Electricity
{
    [PublicAPI]
    public sealed class Current : ValueInInternationalSystemOfUnits
    {
        private readonly double _valueInAmperes;

        private Current(double valueInAmperes)
        {
            ThrowIf.Argument.IsInfinityOrNaN(valueInAmperes, nameof(valueInAmperes));
            ThrowIf.Argument.Negative(valueInAmperes, nameof(valueInAmperes));
            _valueInAmperes = valueInAmperes;
        }

        public static Current FromAmperes(double valueInAmperes)
        {
            return new Current(valueInAmperes);
        }

        protected internal override double ValueInSI => _valueInAmperes;

        /// <summary>
        /// True when the values differ by at most epsilon, e.g. 10 A and 10.05 A with epsilon 0.1
        /// A. Null arguments throw.
        /// </summary>
        [PublicAPI]
        public bool Equals(Current other, Current epsilon)
        {
            ThrowIf.Argument.IsNull(epsilon, nameof(epsilon));
            ThrowIf.Argument.IsNull(other, nameof(other));
            return Math.Abs(ValueInSI - other.ValueInSI) <= epsilon.ValueInSI;
        }

        [PublicAPI]
        public Amper GetValueInAmperes()
        {
            return new Amper(_valueInAmperes);
        }
    }
}
