/*
 * Wraps a Second that must not be negative; the internal constructor checks this and both
 * factories go through it. Adding two times and scaling by a NonNegativeScalar return Time, while
 * differences, negation, mixed arithmetic with a raw Second and scaling by a double return Second,
 * since those results may be negative. Time can also shift a DateTime forward or back.
 */
using System;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Extensions;
using JetBrains.Annotations;

namespace Prisarix.Common.ValueObjects.Common
{
    [PublicAPI]
    public readonly partial struct Time : IEquatable<Time>
    {
        public static readonly Time Zero = new Time(Second.Zero);

        public static readonly Time Epsilon = new Time(Second.Epsilon);

        public static readonly Time MaxValue = new Time(Second.MaxValue);

        public static readonly Time MinValue = Zero;

        public static readonly Time Default = Zero;

        public readonly Second Second;

        internal Time(Second second)
        {
            // Only a value below zero is rejected, so Second.Zero is a valid duration.
            if (second.LessThan(Second.Zero, Second.Zero))
            {
                throw new ArgumentOutOfRangeException(nameof(second), second, default);
            }

            Second = second;
        }

        /// <summary>
        /// On failure time is set to MinValue (Zero), which is itself valid, so only the bool shows
        /// the failure.
        /// </summary>
        [MustUseReturnValue]
        public static bool TryCreate(Second second, out Time time)
        {
            if (second.LessThan(Second.Zero, Second.Zero))
            {
                time = MinValue;
                return false;
            }

            time = new Time(second);
            return true;
        }

        [MustUseReturnValue]
        public static Time CreateOrThrow(Second second) => new Time(second);

        public static Time operator +(Time left, Time right)
        {
            return new Time(left.Second + right.Second);
        }

        /// <summary>
        /// Returns Second because the difference can be negative: 2 s − 5 s = −3 s.
        /// </summary>
        public static Second operator -(Time left, Time right)
        {
            return left.Second - right.Second;
        }


        public static Second operator -(Time time)
        {
            return -time.Second;
        }

        public static Second operator +(Time time, Second second)
        {
            return time.Second + second;
        }

        public static Second operator +(Second second, Time time)
        {
            return second + time.Second;
        }

        public static Second operator -(Time time, Second second)
        {
            return time.Second - second;
        }

        public static Second operator -(Second second, Time time)
        {
            return second - time.Second;
        }

        public static Second operator *(Time time, double scale)
        {
            return time.Second * scale;
        }

        public static Second operator *(double scale, Time time)
        {
            return scale * time.Second;
        }

        /// <summary>
        /// A non-negative ratio keeps the result valid: 10 s × 0.5 = 5 s.
        /// </summary>
        public static Time operator *(Time time, NonNegativeScalar ratio)
        {
            return new Time(time.Second * (double)ratio);
        }

        public static Time operator *(NonNegativeScalar ratio, Time time)
        {
            return new Time((double)ratio * time.Second);
        }

        /// <summary>
        /// Any scale within 1e-5 of zero throws DivideByZeroException.
        /// </summary>
        public static Second operator /(Time time, double scale)
        {
            if (scale.IsZero(1e-5))
                throw new DivideByZeroException(nameof(scale));

            return time.Second / scale;
        }

        /// <summary>
        /// Throws when right lies within Epsilon of Zero. Otherwise, for example, 10 s ÷ 4 s = 2.5.
        /// </summary>
        public static NonNegativeScalar operator /(Time left, Time right)
        {
            if (right.Equals(Zero, Epsilon))
                throw new DivideByZeroException(nameof(right));

            return ValueObjectsAccess.NonNegativeScalar.CreateOrThrow(left.Second / right.Second);
        }

        /// <summary>
        /// Only unwraps the Second; the shift itself is done by the operators between DateTime and
        /// Second. Both operand orders give the same result.
        /// </summary>
        public static DateTime operator +(Time time, DateTime dateTime)
        {
            return dateTime + time.Second;
        }

        public static DateTime operator +(DateTime dateTime, Time time)
        {
            return time.Second + dateTime;
        }

        /// <summary>
        /// The wrapped value is never negative, so subtracting it never moves the DateTime forward.
        /// </summary>
        public static DateTime operator -(DateTime dateTime, Time time)
        {
            return dateTime - time.Second;
        }

        /// <summary>
        /// Delegates to the typed Equals and gives false for any other type.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is Time d)
            {
                return Equals(d);
            }

            return false;
        }
    }
}
