/*
 * Velocity value object that stores metres per second as a signed double; unlike Weight, it makes
 * no sign check, so negative values are allowed. The private constructor is reached only through
 * FromMPerS, which every arithmetic operator also uses, so each result passes the same
 * infinity/NaN guard.
 */
using JetBrains.Annotations;
using Prisarix.ValueObjects.Units;
using Prisarix.Guard;

namespace Prisarix.ValueObjects.Common
{
    [PublicAPI]
    public sealed class Velocity : ValueInInternationalSystemOfUnits
    {
        private readonly double _valueInMs;

        private Velocity(double valueMetersPerSecond)
        {
            ThrowIf.Argument.IsInfinityOrNaN(valueMetersPerSecond, nameof(valueMetersPerSecond));
            _valueInMs = valueMetersPerSecond;
        }

        public static Velocity FromMPerS(double valueMetersPerSecond)
        {
            return new Velocity(valueMetersPerSecond);
        }

        protected internal override double ValueInSI => _valueInMs;

        [Pure]
        public Velocity Difference(Velocity other)
        {
            ThrowIf.Argument.IsNull(other, nameof(other));
            // Gives the absolute difference: for 3 and 5 m/s, other - this gives 2, and equal
            // values take the else branch and give 0.
            return this > other ? this - other : other - this;
        }

        public static Velocity operator +(Velocity first, Velocity second)
        {
            ThrowIf.Argument.IsNull(second, nameof(second));
            ThrowIf.Argument.IsNull(first, nameof(first));
            return FromMPerS(first!._valueInMs + second!._valueInMs);
        }

        public static Velocity operator -(Velocity first, Velocity second)
        {
            ThrowIf.Argument.IsNull(second, nameof(second));
            ThrowIf.Argument.IsNull(first, nameof(first));
            return FromMPerS(first!._valueInMs - second!._valueInMs);
        }

        public static Velocity operator *(Velocity first, double coefficient)
        {
            ThrowIf.Argument.IsNull(first, nameof(first));
            return FromMPerS(first!._valueInMs * coefficient);
        }

        public static Velocity operator /(Velocity first, double coefficient)
        {
            ThrowIf.Argument.IsNull(first, nameof(first));
            // A zero coefficient gives an infinite or NaN quotient, which goes through FromMPerS
            // into the constructor's IsInfinityOrNaN guard.
            return FromMPerS(first._valueInMs / coefficient);
        }

        public bool Equals(Velocity velocity, Velocity epsilon)
        {
            ThrowIf.Argument.IsNull(epsilon, nameof(epsilon));
            ThrowIf.Argument.IsNull(velocity, nameof(velocity));
            // Tolerance check with an inclusive bound: 5 and 5.5 m/s with epsilon 0.5 give a
            // difference of 0.5, and 0.5 <= 0.5 is true.
            return Difference(velocity) <= epsilon;
        }

        public MetersPerSecond GetValueInMs() => new MetersPerSecond(_valueInMs);
    }
}
