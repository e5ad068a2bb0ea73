/*
 * Wraps an acceleration in metres per square second as an immutable value that must be finite but
 * may be negative. Instances come only from FromMetersPerSquareSecond, so each one passes the
 * constructor's guard. Addition, subtraction and Difference build new instances, and the tolerance
 * Equals builds on Difference.
 */
using System;
using JetBrains.Annotations;
using ThrowIf = Guard.ThrowIf;

namespace Prisarix.ValueObjects.Common
{
    /// <summary>
    ///     Ускорение.
    /// </summary>
    [PublicAPI]
    public sealed class Acceleration : ValueInInternationalSystemOfUnits
    {
        #region Private readonly fields

        /// <summary>
        /// This is the only stored value; ValueInSI, the operators and GetValueInMs all read it.
        /// </summary>
        private readonly Double _valueInMs2;

        #endregion

        #region Constructors

        private Acceleration(Double valueMetersPerSquareSecond)
        {
            // Rejects infinity and NaN only; zero and negative values pass.
            ThrowIf.Argument.IsInfinityOrNaN(valueMetersPerSquareSecond, nameof(valueMetersPerSquareSecond));

            _valueInMs2 = valueMetersPerSquareSecond;
        }

        #endregion

        #region Public methods

        public static Acceleration FromMetersPerSquareSecond(Double valueMetersPerSquareSecond)
            => new Acceleration(valueMetersPerSquareSecond);

        #endregion

        protected internal override Double ValueInSI => _valueInMs2;

        /// <summary>
        ///     Ускорение свободного падения.
        /// </summary>
        // ReSharper disable once ArrangeStaticMemberQualifier
        public static Acceleration AccelerationOfGravity { get; } = FromMetersPerSquareSecond(9.81);

        /// <summary>
        /// Takes the absolute gap, so the result is never negative: 3 and 9.81 in either order give
        /// 6.81 m/s².
        /// </summary>
        [Pure]
        public Acceleration Difference(Acceleration other)
        {
            ThrowIf.Argument.IsNull(other, nameof(other));

            return FromMetersPerSquareSecond(Math.Abs(ValueInSI - other.ValueInSI));
        }

        #region Addition operators

        public static Acceleration operator +(Acceleration first, Acceleration second)
        {
            ThrowIf.Argument.IsNull(second, nameof(second));
            ThrowIf.Argument.IsNull(first, nameof(first));

            return FromMetersPerSquareSecond(first._valueInMs2 + second._valueInMs2);
        }

        public static Acceleration operator -(Acceleration first, Acceleration second)
        {
            ThrowIf.Argument.IsNull(second, nameof(second));
            ThrowIf.Argument.IsNull(first, nameof(first));

            // Unlike Difference, this keeps the sign: 2 − 5 gives −3 m/s², which the constructor
            // accepts.
            return FromMetersPerSquareSecond(first._valueInMs2 - second._valueInMs2);
        }

        #endregion

        #region Equality members

        public Boolean Equals(Acceleration acceleration, Acceleration epsilon)
        {
            ThrowIf.Argument.IsNull(epsilon, nameof(epsilon));
            ThrowIf.Argument.IsNull(acceleration, nameof(acceleration));

            // Compares through the <= operator these value types share. For example, 9.80 against
            // 9.81 with epsilon 0.02 gives a difference of 0.01, so the result is true.
            return Difference(acceleration) <= epsilon;
        }

        #endregion

        #region Conversion methods

        public Prisarix.ValueObjects.Units.MetersPerSquareSecond GetValueInMs()
            => new Prisarix.ValueObjects.Units.MetersPerSquareSecond(_valueInMs2);

        #endregion
    }
}
