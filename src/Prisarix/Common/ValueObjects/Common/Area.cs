using System;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.HVAC;
using Prisarix.Extensions;

namespace Prisarix.Common.ValueObjects.Common
{
    /// <summary>
    ///     Represents a two-dimensional area as square meters.
    /// </summary>
    [PublicAPI]
    public sealed partial class Area : IEquatable<Area>
    {
        /// <summary>
        /// Static fields initialize in textual order, so this must stay above MaxValue, Default and
        /// MinValue; their constructor calls compare against it. An area must be at least twice the
        /// SquareMeter epsilon, so zero and negative values are rejected.
        /// </summary>
        private static readonly SquareMeter MinSquareMeterValue = SquareMeter.Epsilon * 2;

        /// <summary>
        /// A separate struct is needed because SquareMeter.Epsilon is below MinSquareMeterValue,
        /// and the Area constructor would reject it.
        /// </summary>
        public static readonly AreaEpsilon Epsilon = new AreaEpsilon(SquareMeter.Epsilon);

        /// <summary>
        ///     The maximum value of <see cref="Area" />.
        /// </summary>
        public static readonly Area MaxValue = new Area(SquareMeter.MaxValue);

        /// <summary>
        ///     The default value of <see cref="Area" />.
        /// </summary>
        public static readonly Area Default = new Area(ValueObjectsAccess.SquareMeter.FromSquareMeter(1.0d));

        /// <summary>
        ///     The minimum valid value of <see cref="Area" />.
        /// </summary>
        public static readonly Area MinValue = new Area(MinSquareMeterValue);

        /// <summary>
        ///     The <see cref="Area" /> parameter.
        /// </summary>
        public readonly SquareMeter SquareMeter;

        /// <summary>
        /// Every Area instance is at least MinSquareMeterValue. Operators that can produce zero or
        /// a negative result therefore return a raw SquareMeter instead of an Area.
        /// </summary>
        internal Area(SquareMeter squareMeter)
        {
            // The comparison uses zero tolerance, so a value even slightly below twice the epsilon
            // throws.
            if (squareMeter.LessThan(Area.MinSquareMeterValue, SquareMeter.Zero))
                throw new ArgumentOutOfRangeException(nameof(squareMeter), squareMeter, null);

            this.SquareMeter = squareMeter;
        }

        /// <summary>
        ///     Tries to create the <see cref="Area" /> instance if a parameter is greater than or equal to any,
        ///     otherwise it return <see langword="false" /> and the <paramref name="area" /> is <see langword="null" />.
        /// </summary>
        /// <param name="squareMeter">A parameter for <see cref="Area" />.</param>
        /// <param name="area">Returns a created <see cref="Area" /> instance or <see langword="null" />.</param>
        /// <returns>Returns a <see langword="true" /> if a created instance of <see cref="Area" />, otherwise <see langword="false" />.</returns>
        [MustUseReturnValue]
        public static bool TryCreate(SquareMeter squareMeter, [MaybeNullWhen(false)] out Area area)
        {
            // This must stay the same check as the constructor's; otherwise the construction below
            // could throw inside a Try method.
            if (squareMeter.LessThan(Area.MinSquareMeterValue, SquareMeter.Zero))
            {
                area = null;
                return false;
            }

            area = new Area(squareMeter);
            return true;
        }

        /// <summary>
        ///     Create the <see cref="Area" /> if a parameter is greater than or equal to any,
        ///     otherwise it throws <see cref="ArgumentOutOfRangeException" />.
        /// </summary>
        /// <param name="squareMeter">A parameter for <see cref="Area" />.</param>
        /// <returns>Returns a created <see cref="Area" /> instance.</returns>
        /// <exception cref="ArgumentOutOfRangeException">A parameter for <see cref="Area" />.</exception>
        [MustUseReturnValue]
        public static Area CreateOrThrow(SquareMeter squareMeter) => new Area(squareMeter);

        /// <summary>
        ///     Adds two valid instances of <see cref="Area" />.
        /// </summary>
        /// <param name="left">The first valid value to add.</param>
        /// <param name="right">The second valid value to add.</param>
        /// <returns>Returns a <see cref="Area" /> as a sum of the two added <see cref="Area" />.</returns>
        /// <exception cref="ArgumentNullException">Left or right is null.</exception>
        public static Area operator +(Area left, Area right)
        {
            Guard.ThrowIf.Argument.IsNull(left);
            Guard.ThrowIf.Argument.IsNull(right);
            // Each operand is at least twice the epsilon, so the sum is at least four times the
            // epsilon and always passes the lower bound.
            return new Area(left.SquareMeter + right.SquareMeter);
        }

        /// <summary>
        ///     Subtracts two valid instances of <see cref="Area" />.
        /// </summary>
        /// <param name="left">The first valid value for subtracting.</param>
        /// <param name="right">The second valid value for subtracting.</param>
        /// <returns>Returns a <see cref="SquareMeter" /> as a difference of the two subtracted <see cref="Area" />.</returns>
        /// <exception cref="ArgumentNullException">Left or right is null.</exception>
        public static SquareMeter operator -(Area left, Area right)
        {
            Guard.ThrowIf.Argument.IsNull(left);
            Guard.ThrowIf.Argument.IsNull(right);
            // The result is a SquareMeter because the difference may be zero or negative, for
            // example 3 m² - 5 m² = -2 m².
            return left.SquareMeter - right.SquareMeter;
        }

        /// <summary>
        ///     Negates a valid value.
        /// </summary>
        /// <param name="area">A valid value to negate.</param>
        /// <returns>Returns a <see cref="SquareMeter" /> as a negative value of the <see cref="Area" />.</returns>
        /// <exception cref="ArgumentNullException">If an <see cref="area" /> is null.</exception>
        public static SquareMeter operator -(Area area)
        {
            Guard.ThrowIf.Argument.IsNull(area);
            // A negated area is always negative, so it cannot be an Area.
            return -area.SquareMeter;
        }

        /// <summary>
        ///     Multiplies a valid value by scale to produce a <see cref="SquareMeter" /> result.
        /// </summary>
        /// <param name="area">A valid <see cref="Area" /> to multiplies.</param>
        /// <param name="scale">A valid scalar to multiplies.</param>
        /// <returns>Returns a <see cref="SquareMeter" /> as a product of a valid value and scale.</returns>
        /// <exception cref="ArgumentNullException">If an <see cref="area" /> is null.</exception>
        public static SquareMeter operator *(Area area, double scale)
        {
            Guard.ThrowIf.Argument.IsNull(area);
            // The scale may be zero or negative, so the product is not wrapped in an Area.
            return area.SquareMeter * scale;
        }

        /// <summary>
        ///     Multiplies a valid value by scale to produce a <see cref="SquareMeter" /> result.
        /// </summary>
        /// <param name="scale">A valid scalar to multiplies.</param>
        /// <param name="area">A valid <see cref="Area" /> to multiplies.</param>
        /// <returns>Returns a <see cref="SquareMeter" /> as a product of a valid scale and <see cref="Area" />.</returns>
        /// <exception cref="ArgumentNullException">If an <see cref="area" /> is null.</exception>
        public static SquareMeter operator *(double scale, Area area)
        {
            Guard.ThrowIf.Argument.IsNull(area);
            return scale * area.SquareMeter;
        }

        /// <summary>
        ///     Multiplies a valid value by speed to produce a <see cref="VolumetricFlow" /> result.
        /// </summary>
        /// <param name="area">A valid <see cref="Area" /> to multiplies.</param>
        /// <param name="speed">A valid  speed to multiplies.</param>
        /// <returns>Returns a <see cref="VolumetricFlow" /> as a product of a valid <see cref="Area" /> and speed.</returns>
        /// <exception cref="ArgumentNullException">If an <see cref="area" /> is null.</exception>
        public static VolumetricFlow operator *(Area area, Speed speed)
        {
            Guard.ThrowIf.Argument.IsNull(area);
            // Square meters times meters per second gives cubic meters per second, for example 0.5
            // m² × 2 m/s = 1 m³/s.
            return new VolumetricFlow(area.SquareMeter * speed.MeterPerSecond);
        }

        /// <summary>
        ///     Multiplies a valid value by speed to produce a <see cref="VolumetricFlow" /> result.
        /// </summary>
        /// <param name="speed">A valid  speed to multiplies.</param>
        /// <param name="area">A valid <see cref="Area" /> to multiplies.</param>
        /// <returns>Returns a <see cref="VolumetricFlow" /> as a product of a valid <see cref="Area" /> and speed.</returns>
        /// <exception cref="ArgumentNullException">If an <see cref="area" /> is null.</exception>
        public static VolumetricFlow operator *(Speed speed, Area area)
        {
            Guard.ThrowIf.Argument.IsNull(area);
            return new VolumetricFlow(speed.MeterPerSecond * area.SquareMeter);
        }

        /// <summary>
        ///     Divides a valid value by scale that must be not equal to zero.
        /// </summary>
        /// <param name="area">The valid <see cref="Area" />.</param>
        /// <param name="scale">The valid scale that must not be zero.</param>
        /// <returns>Returns a <see cref="SquareMeter" /> result.</returns>
        /// <exception cref="ArgumentNullException">If the area is null.</exception>
        /// <exception cref="DivideByZeroException">If the scale equals zero.</exception>
        public static SquareMeter operator /(Area area, double scale)
        {
            Guard.ThrowIf.Argument.IsNull(area);
            // A zero scale is rejected before dividing, so it raises DivideByZeroException instead
            // of reaching the division.
            if (scale.IsZero()) throw new DivideByZeroException(nameof(scale));

            return area.SquareMeter / scale;
        }

        /// <summary>
        ///     Divides a valid left <see cref="Area" /> value by the right <see cref="Area" /> that must be not equal to zero.
        /// </summary>
        /// <param name="left">The valid left <see cref="Area" />.</param>
        /// <param name="right">The valid right <see cref="Area" /> that must not be zero.</param>
        /// <returns>Returns a <see cref="NonNegativeScalar" /> result.</returns>
        /// <exception cref="ArgumentNullException">If the left or right is null.</exception>
        /// <exception cref="DivideByZeroException">If the right equals zero.</exception>
        public static NonNegativeScalar operator /(Area left, Area right)
        {
            Guard.ThrowIf.Argument.IsNull(left);
            Guard.ThrowIf.Argument.IsNull(right);

            // No zero check is needed because the right operand is never below twice the epsilon.
            // Two positive areas give a positive ratio, for example 6 m² / 2 m² = 3.
            return ValueObjectsAccess.NonNegativeScalar.CreateOrThrow(left.SquareMeter / right.SquareMeter);
        }


        /// <inheritdoc />
        public override bool Equals(object? obj) => ReferenceEquals(this, obj) || (obj is Area other && Equals(other));
    }

    /// <summary>
    /// Unlike Area, this accepts zero, so it can carry a tolerance below the Area minimum.
    /// </summary>
    public readonly struct AreaEpsilon
    {
        public AreaEpsilon(SquareMeter squareMeter)
        {
            // Only negative values are rejected here; zero is allowed.
            if (squareMeter.LessThan(SquareMeter.Zero, SquareMeter.Zero))
                throw new ArgumentOutOfRangeException(nameof(squareMeter), squareMeter, null);

            this.Value = squareMeter;
        }

        public SquareMeter Value { get; }
    }
}
