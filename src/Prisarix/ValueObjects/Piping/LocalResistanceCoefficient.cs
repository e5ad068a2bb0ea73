/*
 * Holds a dimensionless local resistance coefficient that must pass PositiveOrZero. It is created
 * through FromCoefficient, and GetValue returns the same number that ValueInSI exposes.
 */
using JetBrains.Annotations;
using Prisarix.Extensions;
using Prisarix.ValueObjects.Common;
using System;

namespace Prisarix.ValueObjects.Piping
{
    [PublicAPI]
    public sealed class LocalResistanceCoefficient : ValueInInternationalSystemOfUnits
    {
        private readonly double _coefficientValue;

        private LocalResistanceCoefficient(double coefficient)
        {
            if (coefficient.PositiveOrZero() == false)
                throw new ArgumentException("Local resistance coefficient value must be positive");
            _coefficientValue = coefficient;
        }

        /// <summary>
        /// The argument goes straight to the constructor, so rejected values throw
        /// ArgumentException here.
        /// </summary>
        public static LocalResistanceCoefficient FromCoefficient(double valueInParts)
        {
            return new LocalResistanceCoefficient(valueInParts);
        }

        protected internal override double ValueInSI => _coefficientValue;

        public double GetValue()
        {
            return _coefficientValue;
        }
    }
}
