/*
 * Wraps a Radian that must lie between Zero and TwoPi, both ends included; the internal
 * constructor enforces this range and every way of building a value goes through it. TryCreate
 * reports a bad input with false, while CreateOrThrow and the inverse trigonometric factories
 * throw. Sums, differences, negation, scaling and the implicit conversion all produce the
 * unconstrained Angle, because their results can fall outside the range. Only the ratio of two
 * principal angles gives a plain double.
 */
using System;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Extensions;
using JetBrains.Annotations;

namespace Prisarix.Common.ValueObjects.Common
{
    [PublicAPI]
    public readonly partial struct PrincipalAngle : IEquatable<PrincipalAngle>
    {
        /// <summary>
        /// Serves as the tolerance when the division operator tests whether the divisor counts as
        /// zero.
        /// </summary>
        public static readonly PrincipalAngle Epsilon = new PrincipalAngle(Radian.Epsilon);

        public static readonly PrincipalAngle Zero = new PrincipalAngle(Radian.Zero);

        public static readonly PrincipalAngle HalfPi = new PrincipalAngle(Radian.HalfPi);

        public static readonly PrincipalAngle QuarterPi = new PrincipalAngle(Radian.QuarterPi);

        public static readonly PrincipalAngle Pi = new PrincipalAngle(Radian.Pi);

        public static readonly PrincipalAngle PiAndHalf = new PrincipalAngle(Radian.PiAndHalf);

        public static readonly PrincipalAngle TwoPi = new PrincipalAngle(Radian.TwoPi);

        /// <summary>
        /// MinValue and MaxValue are the two ends of the accepted range, and the constructor admits
        /// both of them.
        /// </summary>
        public static readonly PrincipalAngle MinValue = Zero;

        public static readonly PrincipalAngle MaxValue = TwoPi;

        public static readonly PrincipalAngle Default = Zero;

        public readonly Radian Radian;

        internal PrincipalAngle(Radian radian)
        {
            // Throws only when the value is below Zero or above TwoPi, so 6.0 rad is accepted and
            // 7.0 rad (more than about 6.283) is rejected.
            if (radian.LessThan(Radian.Zero, Radian.Zero)
                || radian.GreaterThan(Radian.TwoPi, Radian.Zero))
            {
                throw new ArgumentOutOfRangeException(nameof(radian), radian, default);
            }

            Radian = radian;
        }

        /// <summary>
        /// Runs the same range test before calling the constructor, so a bad input never throws
        /// here. On failure the out value is Zero, which is itself a valid angle, so only the
        /// return value tells success from failure.
        /// </summary>
        [MustUseReturnValue]
        public static bool TryCreate(Radian radian, out PrincipalAngle principalAngle)
        {
            if (radian.LessThan(Radian.Zero, Radian.Zero)
                || radian.GreaterThan(Radian.TwoPi, Radian.Zero))
            {
                principalAngle = Zero;
                return false;
            }

            principalAngle = new PrincipalAngle(radian);
            return true;
        }

        /// <summary>
        /// An out-of-range radian throws ArgumentOutOfRangeException from the constructor.
        /// </summary>
        [MustUseReturnValue]
        public static PrincipalAngle CreateOrThrow(Radian radian) => new PrincipalAngle(radian);

        /// <summary>
        /// Returns Angle because the sum can leave the range: 3π/2 + π = 5π/2, which is more than
        /// 2π.
        /// </summary>
        public static Angle operator +(PrincipalAngle left, PrincipalAngle right)
        {
            return new Angle(left.Radian + right.Radian);
        }

        public static Angle operator -(PrincipalAngle left, PrincipalAngle right)
        {
            return new Angle(left.Radian - right.Radian);
        }

        /// <summary>
        /// Negating any nonzero principal angle gives a value below zero, so the result has to be
        /// an Angle.
        /// </summary>
        public static Angle operator -(PrincipalAngle right)
        {
            return new Angle(-right.Radian);
        }

        public static Angle operator *(PrincipalAngle angle, double scale)
        {
            return new Angle(angle.Radian * scale);
        }

        public static Angle operator *(double scale, PrincipalAngle angle)
        {
            return new Angle(scale * angle.Radian);
        }

        /// <summary>
        /// Any scale within 1e-5 of zero throws, so dividing by 1e-6 fails and dividing by 1e-4
        /// does not.
        /// </summary>
        public static Angle operator /(PrincipalAngle angle, double scale)
        {
            if (scale.IsZero(1e-5))
                throw new DivideByZeroException(nameof(scale));

            return new Angle(angle.Radian / scale);
        }

        /// <summary>
        /// Throws when right lies within Epsilon of Zero. Otherwise it returns the plain ratio: π
        /// divided by π/2 gives 2.
        /// </summary>
        public static double operator /(PrincipalAngle left, PrincipalAngle right)
        {
            if (right.Equals(Zero, Epsilon))
                throw new DivideByZeroException(nameof(right));

            return left.Radian / right.Radian;
        }

        public static implicit operator Angle(PrincipalAngle angle)
        {
            return new Angle(angle.Radian);
        }

        /// <summary>
        /// Gives false for anything that is not a PrincipalAngle, including a boxed Angle holding
        /// the same radian value.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is PrincipalAngle d)
            {
                return Equals(d);
            }

            return false;
        }

        [Pure]
        public static double Sin(PrincipalAngle angle) => Radian.Sin(angle.Radian);

        /// <summary>
        /// The result of Radian.Asin goes through the range check, so any result below Zero throws
        /// instead of being brought into range. The same applies to Acos, Atan and Atan2 below.
        /// </summary>
        [Pure]
        public static PrincipalAngle Asin(double d) => new PrincipalAngle(Radian.Asin(d));

        [Pure]
        public static double Cos(PrincipalAngle angle) => Radian.Cos(angle.Radian);

        [Pure]
        public static PrincipalAngle Acos(double d) => new PrincipalAngle(Radian.Acos(d));

        [Pure]
        public static double Tan(PrincipalAngle angle) => Radian.Tan(angle.Radian);

        [Pure]
        public static PrincipalAngle Atan(double d) => new PrincipalAngle(Radian.Atan(d));

        [Pure]
        public static PrincipalAngle Atan2(double y, double x) => new PrincipalAngle(Radian.Atan2(y, x));
    }
}
