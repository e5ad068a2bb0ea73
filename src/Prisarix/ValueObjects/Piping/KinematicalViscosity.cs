/*
 * Wraps a kinematic viscosity in square meters per second. The private constructor throws
 * ArgumentException whenever PositiveOrZero reports false, so FromM2PerS is the only entry and
 * every instance passes that check. GetValueInM2PerS returns the raw number in a
 * SquareMeterPerSecond struct.
 */
using Guard;
using JetBrains.Annotations;
using Prisarix.Extensions;
using Prisarix.ValueObjects.Common;
using Prisarix.ValueObjects.Units;
using System;

namespace Prisarix.ValueObjects.Piping
{
    [PublicAPI]
    public sealed class KinematicalViscosity : ValueInInternationalSystemOfUnits
    {
        private readonly double _valueM2OnSecond;

        private KinematicalViscosity(double valueM2OnSecond)
        {
            if (valueM2OnSecond.PositiveOrZero() == false)
                throw new ArgumentException("Kinematical viscosity value must be positive");
            _valueM2OnSecond = valueM2OnSecond;
        }

        public static KinematicalViscosity FromM2PerS(double valueM2PerSecond)
        {
            return new KinematicalViscosity(valueM2PerSecond);
        }

        protected internal override double ValueInSI => _valueM2OnSecond;

        public SquareMeterPerSecond GetValueInM2PerS()
        {
            return new SquareMeterPerSecond(_valueM2OnSecond);
        }

        /// <summary>
        /// True when the gap to the other viscosity is no larger than epsilon. Epsilon is checked
        /// for null first.
        /// </summary>
        public bool Equals(KinematicalViscosity kinematicalViscosity, KinematicalViscosity epsilon)
        {
            ThrowIf.Argument.IsNull(epsilon, nameof(epsilon));
            ThrowIf.Argument.IsNull(kinematicalViscosity, nameof(kinematicalViscosity));
            return Math.Abs(ValueInSI - kinematicalViscosity.ValueInSI) <= epsilon.ValueInSI;
        }
    }
}
