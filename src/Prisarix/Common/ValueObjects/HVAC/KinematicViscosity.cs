using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Extensions;

namespace Prisarix.Common.ValueObjects.HVAC;

/// <summary>
/// Represents a <see cref="KinematicViscosity" />
/// </summary>
[PublicAPI]
[StructLayout(LayoutKind.Sequential)]
public readonly partial struct KinematicViscosity : IEquatable<KinematicViscosity>
  {
    /// <summary>
    /// Represents the zero
    /// </summary>
    public static readonly KinematicViscosity Zero = new(SquareMeterPerSecond.Zero);

    /// <summary>
    /// Represents the maximum value of <see cref="KinematicViscosity" />
    /// </summary>
    public static readonly KinematicViscosity MaxValue = new(SquareMeterPerSecond.MaxValue);

    /// <summary>
    /// Represents the minimum value of <see cref="KinematicViscosity" />
    /// </summary>
    public static readonly KinematicViscosity MinValue = Zero;

    /// <summary>
    /// Represents the default <see cref="KinematicViscosity" />
    /// </summary>
    public static readonly KinematicViscosity Default = Zero;

    /// <summary>
    /// Represents an <see cref="KinematicViscosity" /> instance that is considered to be epsilon than zero.
    /// </summary>
    public static readonly KinematicViscosity Epsilon = new(SquareMeterPerSecond.Epsilon);

    /// <summary>
    /// Represents the amount of <see cref="KinematicViscosity" />
    /// </summary>
    public readonly SquareMeterPerSecond SquareMeterPerSecond;

    /// <summary>
    /// Initializes a new instance of the <see cref="KinematicViscosity" />
    /// </summary>
    /// <param name="squareMeterPerSecond">Represents the amount of <see cref="KinematicViscosity" />.</param>
    /// <exception cref="ArgumentOutOfRangeException">Raised when the supplied <see cref='squareMeterPerSecond' /> has a negative value.</exception>
    internal KinematicViscosity(SquareMeterPerSecond squareMeterPerSecond)
      {
        // Every KinematicViscosity is checked here. That covers CreateOrThrow, TryCreate, sums,
        // NonNegativeScalar products, and the DynamicViscosity / Density operator, which calls
        // this internal constructor directly. A negative quotient from that division therefore
        // surfaces as ArgumentOutOfRangeException naming squareMeterPerSecond. Zero passes, so
        // Zero, MinValue and Default can be built here.
        if (squareMeterPerSecond.LessThan(SquareMeterPerSecond.Zero,SquareMeterPerSecond.Zero))
          {
            // The offending m²/s amount is carried as ActualValue, and a null message gives the
            // framework's default wording. Differences, negation and double scaling return a bare
            // SquareMeterPerSecond because their results may be negative and would be rejected at
            // this point.
            throw new ArgumentOutOfRangeException(nameof(squareMeterPerSecond),squareMeterPerSecond,null);
          }
        // The field is set only after the check, so no instance holds a value that failed it.
        SquareMeterPerSecond = squareMeterPerSecond;
      }

    /// <summary>
    /// Verifies whether the supplied value can be used to instantiate an <see cref="KinematicViscosity" />.
    /// </summary>
    /// <param name="squareMeterPerSecond">Value to be verified</param>
    /// <param name="kinematicViscosity">Instance representing the supplied squareMeterPerSecond.</param>
    /// <returns>True if an <see cref="KinematicViscosity" /> can be instantiated with the supplied value, otherwise false.</returns>
    [MustUseReturnValue]
    public static bool TryCreate(SquareMeterPerSecond squareMeterPerSecond,
                                 out KinematicViscosity kinematicViscosity)
      {
        // This mirrors the constructor's condition so that a negative amount returns false rather
        // than throwing. Keep both identical, or TryCreate could return true and then throw from
        // the constructor below. The quotient of two kinematic viscosities goes to
        // NonNegativeScalar.CreateOrThrow once the divisor is found not equal to Zero within
        // Epsilon.
        if (squareMeterPerSecond.LessThan(SquareMeterPerSecond.Zero,SquareMeterPerSecond.Zero))
          {
            // MinValue is Zero, so on failure the out parameter holds 0 m²/s rather than the
            // rejected input. For -0.000001 m²/s the call yields false and 0 m²/s. MinValue is
            // only Zero because static initializers run in declaration order and it follows Zero.
            kinematicViscosity = MinValue;
            return false;
          }
        // With the same condition already passed above, the constructor's check cannot throw here.
        kinematicViscosity = new KinematicViscosity(squareMeterPerSecond);
        return true;
      }

    /// <summary>
    /// Creates an instance of <see cref="KinematicViscosity" /> if the supplied value is valid. An exception is thrown otherwise.
    /// </summary>
    /// <param name="squareMeterPerSecond">Value to be verified.</param>
    /// <returns>An instance representing the supplied <see cref="SquareMeterPerSecond" />.</returns>
    /// <exception cref="ArgumentOutOfRangeException">Raised when the supplied value has a negative value.</exception>
    [MustUseReturnValue]
    public static KinematicViscosity CreateOrThrow(SquareMeterPerSecond squareMeterPerSecond) => new KinematicViscosity(squareMeterPerSecond);

    /// <summary>
    /// Calculates the sum of two <see cref="KinematicViscosity" />.
    /// </summary>
    /// <param name="left"><see cref="KinematicViscosity" /> to be summed with <see cref='right' />.</param>
    /// <param name="right"><see cref="KinematicViscosity" /> to be summed with <see cref='left' />.</param>
    /// <returns>An <see cref="KinematicViscosity" /> representing the result.</returns>
    public static KinematicViscosity operator +(KinematicViscosity left,
                                                KinematicViscosity right) => new KinematicViscosity(left.SquareMeterPerSecond + right.SquareMeterPerSecond);

    /// <summary>
    /// Calculates the difference between two <see cref="KinematicViscosity" />.
    /// </summary>
    /// <param name="left"><see cref="KinematicViscosity" /> to be subtracted from.</param>
    /// <param name="right"><see cref="KinematicViscosity" /> to be subtracted from <see cref='left' />.</param>
    /// <returns>An <see cref="SquareMeterPerSecond" /> representing the result of the calculation.</returns>
    public static SquareMeterPerSecond operator -(KinematicViscosity left,
                                                  KinematicViscosity right) => left.SquareMeterPerSecond - right.SquareMeterPerSecond;

    /// <summary>
    /// Calculates the additive inverse of the supplied <see cref="KinematicViscosity" />.
    /// </summary>
    /// <param name="kinematicViscosity">The <see cref="KinematicViscosity" /> whose additive inverse will be calculated.</param>
    /// <returns><see cref="SquareMeterPerSecond" /> representing the additive inverse.</returns>
    public static SquareMeterPerSecond operator -(KinematicViscosity kinematicViscosity) => -kinematicViscosity.SquareMeterPerSecond;

    /// <summary>
    /// Calculates the sum of <see cref="KinematicViscosity" /> and <see cref="SquareMeterPerSecond" />.
    /// </summary>
    /// <param name="kinematicViscosity">The <see cref="KinematicViscosity" /> to be summed with <see cref='squareMeterPerSecond' />.</param>
    /// <param name="squareMeterPerSecond">The <see cref="SquareMeterPerSecond" /> to be summed with <see cref='kinematicViscosity' />.</param>
    /// <returns><see cref="SquareMeterPerSecond" /> representing the result.</returns>
    public static SquareMeterPerSecond operator +(KinematicViscosity kinematicViscosity,
                                                  SquareMeterPerSecond squareMeterPerSecond) => kinematicViscosity.SquareMeterPerSecond +
                                                   squareMeterPerSecond;

    /// <summary>
    /// Calculates the sum of <see cref="SquareMeterPerSecond" /> and <see cref="KinematicViscosity" />.
    /// </summary>
    /// <param name="squareMeterPerSecond">The <see cref="SquareMeterPerSecond" /> to be summed with <see cref='kinematicViscosity' />.</param>
    /// <param name="kinematicViscosity">The <see cref="KinematicViscosity" /> to be summed with <see cref='squareMeterPerSecond' />.</param>
    /// <returns><see cref="SquareMeterPerSecond" /> representing the result.</returns>
    public static SquareMeterPerSecond operator +(SquareMeterPerSecond squareMeterPerSecond,
                                                  KinematicViscosity kinematicViscosity) => squareMeterPerSecond + kinematicViscosity.SquareMeterPerSecond;

    /// <summary>
    /// Calculates the difference between <see cref="KinematicViscosity" /> and <see cref="SquareMeterPerSecond" />.
    /// </summary>
    /// <param name="kinematicViscosity">The <see cref="KinematicViscosity" /> to be subtracted from.</param>
    /// <param name="squareMeterPerSecond">The <see cref="SquareMeterPerSecond" /> to be subtracted from <see cref='kinematicViscosity' />.</param>
    /// <returns><see cref="SquareMeterPerSecond" /> representing the result.</returns>
    public static SquareMeterPerSecond operator -(KinematicViscosity kinematicViscosity,
                                                  SquareMeterPerSecond squareMeterPerSecond) => kinematicViscosity.SquareMeterPerSecond -
                                                   squareMeterPerSecond;

    /// <summary>
    /// Calculates the difference between <see cref="SquareMeterPerSecond" /> and <see cref="KinematicViscosity" />.
    /// </summary>
    /// <param name="squareMeterPerSecond">The <see cref="SquareMeterPerSecond" /> to be subtracted from.</param>
    /// <param name="kinematicViscosity">The <see cref="KinematicViscosity" /> to be subtracted from <see cref='squareMeterPerSecond' />.</param>
    /// <returns><see cref="SquareMeterPerSecond" />.</returns>
    public static SquareMeterPerSecond operator -(SquareMeterPerSecond squareMeterPerSecond,
                                                  KinematicViscosity kinematicViscosity) => squareMeterPerSecond - kinematicViscosity.SquareMeterPerSecond;

    /// <summary>
    /// Calculates the product between <see cref='kinematicViscosity' /> and <see cref='scale' />.
    /// </summary>
    /// <param name="kinematicViscosity"><see cref="KinematicViscosity" /> to be multiplied by <see cref='scale' />.</param>
    /// <param name="scale"><see cref="double" /> to be multiplied by <see cref='kinematicViscosity' />.</param>
    /// <returns><see cref="SquareMeterPerSecond" /> representing the result.</returns>
    public static SquareMeterPerSecond operator *(KinematicViscosity kinematicViscosity,
                                                  double scale) => kinematicViscosity.SquareMeterPerSecond * scale;

    /// <summary>
    /// Calculates the product between <see cref='scale' /> and <see cref='kinematicViscosity' />.
    /// </summary>
    /// <param name="scale"><see cref="double" /> to be multiplied by <see cref='kinematicViscosity' />.</param>
    /// <param name="kinematicViscosity"><see cref='KinematicViscosity' /> to be multiplied by <see cref='scale' />.</param>
    /// <returns><see cref="SquareMeterPerSecond" /> representing the result.</returns>
    public static SquareMeterPerSecond operator *(double scale,
                                                  KinematicViscosity kinematicViscosity) => scale * kinematicViscosity.SquareMeterPerSecond;

    /// <summary>
    /// Calculates the product between <see cref='kinematicViscosity' /> and <see cref='ratio' />.
    /// </summary>
    /// <param name="kinematicViscosity"><see cref='KinematicViscosity' /> to be multiplied by <see cref='ratio' />.</param>
    /// <param name="ratio"><see cref='NonNegativeScalar' /> to be multiplied by <see cref='kinematicViscosity' />.</param>
    /// <returns><see cref="KinematicViscosity" /> representing the result.</returns>
    public static KinematicViscosity operator *(KinematicViscosity kinematicViscosity,
                                                NonNegativeScalar ratio) => new KinematicViscosity(kinematicViscosity.SquareMeterPerSecond *
                                                                                                   ratio);

    /// <summary>
    /// Calculates the product between <see cref='ratio' /> and <see cref='kinematicViscosity' />.
    /// </summary>
    /// <param name="ratio"><see cref='NonNegativeScalar' /> to be multiplied by <see cref='kinematicViscosity' />.</param>
    /// <param name="kinematicViscosity"><see cref='KinematicViscosity' /> to be multiplied by <see cref='ratio' />.</param>
    /// <returns><see cref="KinematicViscosity" /> representing the result.</returns>
    public static KinematicViscosity operator *(NonNegativeScalar ratio,
                                                KinematicViscosity kinematicViscosity) => new KinematicViscosity(ratio * kinematicViscosity.SquareMeterPerSecond);

    /// <summary>
    /// Calculates the quotient of <see cref='kinematicViscosity' /> and <see cref='scale' />.
    /// </summary>
    /// <param name="kinematicViscosity"><see cref="KinematicViscosity" /> to be divided by <see cref='scale' />.</param>
    /// <param name="scale"><see cref="double" /> dividing <see cref='kinematicViscosity' />.</param>
    /// <returns><see cref="SquareMeterPerSecond" /> representing the result.</returns>
    public static SquareMeterPerSecond operator /(KinematicViscosity kinematicViscosity,
                                                  double scale) => scale.IsZero(1e-05) == false
                                                                       ? kinematicViscosity.SquareMeterPerSecond / scale
                                                                       : throw new DivideByZeroException(nameof(scale));

    /// <summary>
    /// Calculates the quotient of <see cref='left' /> and <see cref='right' />.
    /// </summary>
    /// <param name="left"><see cref="KinematicViscosity" /> to be divided by <see cref='right' />.</param>
    /// <param name="right"><see cref="KinematicViscosity" /> dividing <see cref='left' />.</param>
    /// <returns><see cref="NonNegativeScalar" /> representing the result.</returns>
    public static NonNegativeScalar operator /(KinematicViscosity left,
                                               KinematicViscosity right) => right.Equals(Zero,Epsilon) == false
                                                                             ? ValueObjectsAccess.NonNegativeScalar.CreateOrThrow(left.SquareMeterPerSecond /
                                                                              right.SquareMeterPerSecond)
                                                                             : throw new DivideByZeroException(nameof(right));

    /// <inheritdoc />
    public override bool Equals(object obj) => obj is KinematicViscosity kinematicViscosity &&
                                               Equals(kinematicViscosity);
  }
