/*
 * Wraps a dimensionless Reynolds number through a public constructor, which throws
 * ArgumentException when PositiveOrZero returns false.
 */
using JetBrains.Annotations;
using Prisarix.Extensions;
using Prisarix.ValueObjects.Common;
using System;

namespace Prisarix.ValueObjects.Piping
{
    [PublicAPI]
    public sealed class ReynoldsNumber : ValueInInternationalSystemOfUnits
    {
        private readonly double _value;

        public ReynoldsNumber(double value)
        {
            if (value.PositiveOrZero() == false)
                throw new ArgumentException("Reynolds number value must be positive");
            _value = value;
        }

        protected internal override double ValueInSI => _value;

        /// <summary>
        /// Returns the same number as ValueInSI.
        /// </summary>
        public double GetValue()
        {
            return _value;
        }
    }
}
