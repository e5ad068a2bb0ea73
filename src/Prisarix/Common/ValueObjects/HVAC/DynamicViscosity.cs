using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Extensions;

namespace Prisarix.Common.ValueObjects.HVAC;

/// <summary>
/// Represents a <see cref="DynamicViscosity" />
/// </summary>
[PublicAPI]
[StructLayout(LayoutKind.Sequential)]
public readonly partial struct DynamicViscosity : IEquatable<DynamicViscosity>
  {
    /// <summary>
    /// Represents the zero
    /// </summary>
    public static readonly DynamicViscosity Zero = new(PascalSecond.Zero);

    /// <summary>
    /// Represents the maximum value of <see cref="DynamicViscosity" />
    /// </summary>
    public static readonly DynamicViscosity MaxValue = new(PascalSecond.MaxValue);

    /// <summary>
    /// Represents the minimum value of <see cref="DynamicViscosity" />
    /// </summary>
    public static readonly DynamicViscosity MinValue = Zero;

    /// <summary>
    /// Represents the default <see cref="DynamicViscosity" />
    /// </summary>
    public static readonly DynamicViscosity Default = Zero;

    /// <summary>
    /// Represents an <see cref="DynamicViscosity" /> instance that is considered to be epsilon than zero.
    /// </summary>
    public static readonly DynamicViscosity Epsilon = new(PascalSecond.Epsilon);

    /// <summary>
    /// Represents the amount of <see cref="DynamicViscosity" />
    /// </summary>
    public readonly PascalSecond PascalSecond;

    /// <summary>
    /// Initializes a new instance of the <see cref="DynamicViscosity" />
    /// </summary>
    /// <param name="pascalSecond">Represents the amount of <see cref="DynamicViscosity" />.</param>
    /// <exception cref="ArgumentOutOfRangeException">Raised when the supplied <see cref='pascalSecond' /> has a negative value.</exception>
    internal DynamicViscosity(PascalSecond pascalSecond)
      {
        // This check guards every DynamicViscosity that is constructed: CreateOrThrow, TryCreate,
        // the sum of two viscosities and the products with a NonNegativeScalar. Zero is accepted,
        // which lets Zero, MinValue and Default be built here. The ratio of two viscosities goes
        // to NonNegativeScalar.CreateOrThrow with no sign check of its own. A divisor equal to
        // Zero within Epsilon throws DivideByZeroException first.
        if (pascalSecond.LessThan(PascalSecond.Zero,PascalSecond.Zero))
          {
            // The rejected Pa·s amount is attached as ActualValue, and the null message yields the
            // framework's default text. Differences, negation and double scaling return a bare
            // PascalSecond because they may produce negative values that would fail here.
            throw new ArgumentOutOfRangeException(nameof(pascalSecond),pascalSecond,null);
          }
        // Assignment comes after validation, so a readonly instance never stores an amount that
        // failed it.
        PascalSecond = pascalSecond;
      }

    /// <summary>
    /// Verifies whether the supplied value can be used to instantiate an <see cref="DynamicViscosity" />.
    /// </summary>
    /// <param name="pascalSecond">Value to be verified</param>
    /// <param name="dynamicViscosity">Instance representing the supplied pascalSecond.</param>
    /// <returns>True if an <see cref="DynamicViscosity" /> can be instantiated with the supplied value, otherwise false.</returns>
    [MustUseReturnValue]
    public static bool TryCreate(PascalSecond pascalSecond,
                                 out DynamicViscosity dynamicViscosity)
      {
        // This duplicates the constructor's condition so an invalid amount is reported by the
        // return value, not by an exception. Both tests must match. Otherwise TryCreate could
        // accept a value that the constructor then throws on.
        if (pascalSecond.LessThan(PascalSecond.Zero,PascalSecond.Zero))
          {
            // MinValue equals Zero, so a false result leaves a 0 Pa·s viscosity in the out
            // parameter, never the rejected input. -0.002 Pa·s gives false and 0 Pa·s. MinValue is
            // a copy of Zero because static initializers run in textual order and Zero is declared
            // first. Reordering them would copy an uninitialized value.
            dynamicViscosity = MinValue;
            return false;
          }
        // No exception is possible from the constructor here, since the same condition was just
        // ruled out. Dividing by a Density builds a KinematicViscosity from PascalSecond /
        // KilogramPerCubicMeter. For example, 0.001 Pa·s over 1000 kg/m³ gives 0.000001 m²/s. That
        // quotient is validated by the KinematicViscosity constructor, not by this type.
        dynamicViscosity = new DynamicViscosity(pascalSecond);
        return true;
      }

    /// <summary>
    /// Creates an instance of <see cref="DynamicViscosity" /> if the supplied value is valid. An exception is thrown otherwise.
    /// </summary>
    /// <param name="pascalSecond">Value to be verified.</param>
    /// <returns>An instance representing the supplied <see cref="PascalSecond" />.</returns>
    /// <exception cref="ArgumentOutOfRangeException">Raised when the supplied value has a negative value.</exception>
    [MustUseReturnValue]
    public static DynamicViscosity CreateOrThrow(PascalSecond pascalSecond) => new DynamicViscosity(pascalSecond);

    /// <summary>
    /// Calculates the sum of two <see cref="DynamicViscosity" />.
    /// </summary>
    /// <param name="left"><see cref="DynamicViscosity" /> to be summed with <see cref='right' />.</param>
    /// <param name="right"><see cref="DynamicViscosity" /> to be summed with <see cref='left' />.</param>
    /// <returns>An <see cref="DynamicViscosity" /> representing the result.</returns>
    public static DynamicViscosity operator +(DynamicViscosity left,
                                               DynamicViscosity right) => new DynamicViscosity(left.PascalSecond + right.PascalSecond);

    /// <summary>
    /// Calculates the difference between two <see cref="DynamicViscosity" />.
    /// </summary>
    /// <param name="left"><see cref="DynamicViscosity" /> to be subtracted from.</param>
    /// <param name="right"><see cref="DynamicViscosity" /> to be subtracted from <see cref='left' />.</param>
    /// <returns>An <see cref="PascalSecond" /> representing the result of the calculation.</returns>
    public static PascalSecond operator -(DynamicViscosity left,
                                          DynamicViscosity right) => left.PascalSecond - right.PascalSecond;

    /// <summary>
    /// Calculates the additive inverse of the supplied <see cref="DynamicViscosity" />.
    /// </summary>
    /// <param name="dynamicViscosity">The <see cref="DynamicViscosity" /> whose additive inverse will be calculated.</param>
    /// <returns><see cref="PascalSecond" /> representing the additive inverse.</returns>
    public static PascalSecond operator -(DynamicViscosity dynamicViscosity) => -dynamicViscosity.PascalSecond;

    /// <summary>
    /// Calculates the sum of <see cref="DynamicViscosity" /> and <see cref="PascalSecond" />.
    /// </summary>
    /// <param name="dynamicViscosity">The <see cref="DynamicViscosity" /> to be summed with <see cref='pascalSecond' />.</param>
    /// <param name="pascalSecond">The <see cref="PascalSecond" /> to be summed with <see cref='dynamicViscosity' />.</param>
    /// <returns><see cref="PascalSecond" /> representing the result.</returns>
    public static PascalSecond operator +(DynamicViscosity dynamicViscosity,
                                          PascalSecond pascalSecond) => dynamicViscosity.PascalSecond + pascalSecond;

    /// <summary>
    /// Calculates the sum of <see cref="PascalSecond" /> and <see cref="DynamicViscosity" />.
    /// </summary>
    /// <param name="pascalSecond">The <see cref="PascalSecond" /> to be summed with <see cref='dynamicViscosity' />.</param>
    /// <param name="dynamicViscosity">The <see cref="DynamicViscosity" /> to be summed with <see cref='pascalSecond' />.</param>
    /// <returns><see cref="PascalSecond" /> representing the result.</returns>
    public static PascalSecond operator +(PascalSecond pascalSecond,
                                          DynamicViscosity dynamicViscosity) => pascalSecond + dynamicViscosity.PascalSecond;

    /// <summary>
    /// Calculates the difference between <see cref="DynamicViscosity" /> and <see cref="PascalSecond" />.
    /// </summary>
    /// <param name="dynamicViscosity">The <see cref="DynamicViscosity" /> to be subtracted from.</param>
    /// <param name="pascalSecond">The <see cref="PascalSecond" /> to be subtracted from <see cref='dynamicViscosity' />.</param>
    /// <returns><see cref="PascalSecond" /> representing the result.</returns>
    public static PascalSecond operator -(DynamicViscosity dynamicViscosity,
                                          PascalSecond pascalSecond) => dynamicViscosity.PascalSecond - pascalSecond;

    /// <summary>
    /// Calculates the difference between <see cref="PascalSecond" /> and <see cref="DynamicViscosity" />.
    /// </summary>
    /// <param name="pascalSecond">The <see cref="PascalSecond" /> to be subtracted from.</param>
    /// <param name="dynamicViscosity">The <see cref="DynamicViscosity" /> to be subtracted from <see cref='pascalSecond' />.</param>
    /// <returns><see cref="PascalSecond" />.</returns>
    public static PascalSecond operator -(PascalSecond pascalSecond,
                                          DynamicViscosity dynamicViscosity) => pascalSecond - dynamicViscosity.PascalSecond;

    /// <summary>
    /// Calculates the product between <see cref='dynamicViscosity' /> and <see cref='scale' />.
    /// </summary>
    /// <param name="dynamicViscosity"><see cref="DynamicViscosity" /> to be multiplied by <see cref='scale' />.</param>
    /// <param name="scale"><see cref="double" /> to be multiplied by <see cref='dynamicViscosity' />.</param>
    /// <returns><see cref="PascalSecond" /> representing the result.</returns>
    public static PascalSecond operator *(DynamicViscosity dynamicViscosity,
                                          double scale) => dynamicViscosity.PascalSecond * scale;

    /// <summary>
    /// Calculates the product between <see cref='scale' /> and <see cref='dynamicViscosity' />.
    /// </summary>
    /// <param name="scale"><see cref="double" /> to be multiplied by <see cref='dynamicViscosity' />.</param>
    /// <param name="dynamicViscosity"><see cref='DynamicViscosity' /> to be multiplied by <see cref='scale' />.</param>
    /// <returns><see cref="PascalSecond" /> representing the result.</returns>
    public static PascalSecond operator *(double scale,
                                          DynamicViscosity dynamicViscosity) => scale * dynamicViscosity.PascalSecond;

    /// <summary>
    /// Calculates the product between <see cref='dynamicViscosity' /> and <see cref='ratio' />.
    /// </summary>
    /// <param name="dynamicViscosity"><see cref='DynamicViscosity' /> to be multiplied by <see cref='ratio' />.</param>
    /// <param name="ratio"><see cref='NonNegativeScalar' /> to be multiplied by <see cref='dynamicViscosity' />.</param>
    /// <returns><see cref="DynamicViscosity" /> representing the result.</returns>
    public static DynamicViscosity operator *(DynamicViscosity dynamicViscosity,
                                              NonNegativeScalar ratio) => new DynamicViscosity(dynamicViscosity.PascalSecond * ratio);

    /// <summary>
    /// Calculates the product between <see cref='ratio' /> and <see cref='dynamicViscosity' />.
    /// </summary>
    /// <param name="ratio"><see cref='NonNegativeScalar' /> to be multiplied by <see cref='dynamicViscosity' />.</param>
    /// <param name="dynamicViscosity"><see cref='DynamicViscosity' /> to be multiplied by <see cref='ratio' />.</param>
    /// <returns><see cref="DynamicViscosity" /> representing the result.</returns>
    public static DynamicViscosity operator *(NonNegativeScalar ratio,
                                              DynamicViscosity dynamicViscosity) => new DynamicViscosity(ratio * dynamicViscosity.PascalSecond);

    /// <summary>
    /// Calculates the quotient of <see cref='dynamicViscosity' /> and <see cref='scale' />.
    /// </summary>
    /// <param name="dynamicViscosity"><see cref="DynamicViscosity" /> to be divided by <see cref='scale' />.</param>
    /// <param name="scale"><see cref="double" /> dividing <see cref='dynamicViscosity' />.</param>
    /// <returns><see cref="PascalSecond" /> representing the result.</returns>
    public static PascalSecond operator /(DynamicViscosity dynamicViscosity,
                                          double scale) => scale.IsZero(1e-05) == false
                                                               ? dynamicViscosity.PascalSecond / scale
                                                               : throw new DivideByZeroException(nameof(scale));

    /// <summary>
    /// Calculates the quotient of <see cref='left' /> and <see cref='right' />.
    /// </summary>
    /// <param name="left"><see cref="DynamicViscosity" /> to be divided by <see cref='right' />.</param>
    /// <param name="right"><see cref="DynamicViscosity" /> dividing <see cref='left' />.</param>
    /// <returns><see cref="NonNegativeScalar" /> representing the result.</returns>
    public static NonNegativeScalar operator /(DynamicViscosity left,
                                               DynamicViscosity right) => right.Equals(Zero,Epsilon) == false
                                                                             ? ValueObjectsAccess.NonNegativeScalar.CreateOrThrow(left.PascalSecond /
                                                                              right.PascalSecond)
                                                                             : throw new DivideByZeroException(nameof(right));

    /// <summary>
    /// Calculates the quotient of <see cref='dynamicViscosity' /> and <see cref='density' />.
    /// </summary>
    /// <param name="dynamicViscosity"><see cref="DynamicViscosity" /> to be divided by <see cref='density' />.</param>
    /// <param name="density"><see cref="Density" /> dividing <see cref='dynamicViscosity' />.</param>
    /// <returns><see cref="KinematicViscosity" /> representing the result.</returns>
    public static KinematicViscosity operator /(DynamicViscosity dynamicViscosity,
                                                Density density) => new KinematicViscosity(dynamicViscosity.PascalSecond / density.KilogramPerCubicMeter);

    /// <inheritdoc />
    public override bool Equals(object obj) => obj is DynamicViscosity dynamicViscosity &&
                                               Equals(dynamicViscosity);
  }
