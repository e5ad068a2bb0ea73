/*
 * Wraps a Radian value as an angle and lifts its arithmetic and trigonometry to the Angle type.
 * Each operator unwraps the operands' Radian fields, computes on them and rewraps the result, so
 * Angle adds no range checks beyond the two division guards. Named constants such as Pi and TwoPi
 * come straight from the matching Radian constants.
 */
using JetBrains.Annotations;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Extensions;
using System;

namespace Prisarix.Common.ValueObjects.Common
{
    [PublicAPI]
    public readonly partial struct Angle : IEquatable<Angle>
    {
        public static readonly Angle Zero = new Angle(Radian.Zero);
        public static readonly Angle MaxValue = new Angle(Radian.MaxValue);
        public static readonly Angle MinValue = new Angle(Radian.MinValue);
        public static readonly Angle Default = Zero;

        public static readonly Angle Epsilon = new Angle(Radian.Epsilon);
        public static readonly Angle HalfPi = new Angle(Radian.HalfPi);
        public static readonly Angle QuarterPi = new Angle(Radian.QuarterPi);
        public static readonly Angle Pi = new Angle(Radian.Pi);
        public static readonly Angle PiAndHalf = new Angle(Radian.PiAndHalf);
        public static readonly Angle TwoPi = new Angle(Radian.TwoPi);

        /// <summary>
        /// The only state; every operator and trig helper reads and rebuilds through this field.
        /// </summary>
        public readonly Radian Radian;

        public Angle(Radian radian)
        {
            Radian = radian;
        }

        public static Angle operator +(Angle left, Angle right)
        {
            return new Angle(left.Radian + right.Radian);
        }

        public static Angle operator -(Angle left, Angle right)
        {
            return new Angle(left.Radian - right.Radian);
        }

        public static Angle operator -(Angle angle)
        {
            return new Angle(-angle.Radian);
        }

        public static Angle operator *(Angle angle, double scale)
        {
            return new Angle(angle.Radian * scale);
        }

        public static Angle operator *(double scale, Angle angle)
        {
            return new Angle(scale * angle.Radian);
        }

        /// <summary>
        /// Scales below 1e-05 in magnitude are treated as zero, so dividing by 1e-06 throws rather
        /// than returning a huge angle.
        /// </summary>
        public static Angle operator /(Angle angle, double scale)
        {
            if (scale.IsZero(1e-05)) throw new DivideByZeroException(nameof(scale));
            return new Angle(angle.Radian / scale);
        }

        /// <summary>
        /// Yields a unitless ratio rather than an Angle, e.g. Pi / HalfPi gives the ratio of their
        /// radian values, 2. A divisor equal to Zero within Epsilon throws.
        /// </summary>
        public static double operator /(Angle left, Angle right)
        {
            if (right.Equals(Zero, Epsilon)) throw new DivideByZeroException(nameof(right));
            return left.Radian / right.Radian;
        }

        /// <summary>
        /// A null or non-Angle argument returns false; a boxed Angle goes to the strongly typed
        /// Equals overload.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is Angle angle)
            {
                return Equals(angle);
            }
            return false;
        }

        /// <summary>
        /// The forward functions take an Angle and return a plain double, while the inverse ones
        /// below wrap Radian's result back into an Angle.
        /// </summary>
        [Pure]
        public static double Sin(Angle angle)
        {
            return Radian.Sin(angle.Radian);
        }

        [Pure]
        public static Angle Asin(double d)
        {
            return new Angle(Radian.Asin(d));
        }

        [Pure]
        public static double Cos(Angle angle)
        {
            return Radian.Cos(angle.Radian);
        }

        [Pure]
        public static Angle Acos(double d)
        {
            return new Angle(Radian.Acos(d));
        }

        [Pure]
        public static double Tan(Angle angle)
        {
            return Radian.Tan(angle.Radian);
        }

        [Pure]
        public static Angle Atan(double d)
        {
            return new Angle(Radian.Atan(d));
        }

        [Pure]
        public static Angle Atan2(double y, double x)
        {
            return new Angle(Radian.Atan2(y, x));
        }
    }
}
