using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Extensions;

namespace Prisarix.Common.ValueObjects.Lighting;

/// <summary>
/// Represents a <see cref="LuminousFlux" />
/// </summary>
[PublicAPI]
[StructLayout(LayoutKind.Sequential)]
public readonly partial struct LuminousFlux : IEquatable<LuminousFlux>
  {
    /// <summary>
    /// Represents the zero
    /// </summary>
    public static readonly LuminousFlux Zero = new(Lumen.Zero);

    /// <summary>
    /// Represents an <see cref="LuminousFlux" /> instance that is considered to be epsilon than zero.
    /// </summary>
    public static readonly LuminousFlux Epsilon = new(Lumen.Epsilon);

    /// <summary>
    /// Represents the maximum value of <see cref="LuminousFlux" />
    /// </summary>
    public static readonly LuminousFlux MaxValue = new(Lumen.MaxValue);

    /// <summary>
    /// Represents the minimum value of <see cref="LuminousFlux" />
    /// </summary>
    public static readonly LuminousFlux MinValue = Zero;

    /// <summary>
    /// Represents the default <see cref="LuminousFlux" />
    /// </summary>
    public static readonly LuminousFlux Default = Zero;

    /// <summary>
    /// Represents the amount of <see cref="LuminousFlux" />
    /// </summary>
    public readonly Lumen Lumen;

    /// <summary>
    /// Initializes a new instance of the <see cref="LuminousFlux" />
    /// </summary>
    /// <param name="lumen">Represents the amount of <see cref="LuminousFlux" />.</param>
    /// <exception cref="ArgumentOutOfRangeException">Raised when the supplied <see cref='lumen' /> has a negative value.</exception>
    internal LuminousFlux(Lumen lumen)
      {
        // All routes to a LuminousFlux pass through this test: CreateOrThrow, TryCreate, adding
        // two fluxes and multiplying by a NonNegativeScalar. A zero amount is accepted, and the
        // Zero, MinValue and Default fields depend on that. Dividing one flux by another sends the
        // quotient to NonNegativeScalar.CreateOrThrow with no further sign check here.
        if (lumen.LessThan(Lumen.Zero,Lumen.Zero))
          {
            // ActualValue carries the offending lumen amount, and a null message falls back to the
            // framework's default text. Results that may go negative, such as differences,
            // negation and double scaling, are returned as bare Lumen so they never reach this
            // throw.
            throw new ArgumentOutOfRangeException(nameof(lumen),lumen,null);
          }
        // The field is written only once the value has passed, so no instance carries a rejected
        // amount.
        Lumen = lumen;
      }

    /// <summary>
    /// Verifies whether the supplied value can be used to instantiate an <see cref="LuminousFlux" />.
    /// </summary>
    /// <param name="lumen">Value to be verified</param>
    /// <param name="luminousFlux">Instance representing the supplied lumen.</param>
    /// <returns>True if an <see cref="LuminousFlux" /> can be instantiated with the supplied value, otherwise false.</returns>
    [MustUseReturnValue]
    public static bool TryCreate(Lumen lumen,
                                 out LuminousFlux luminousFlux)
      {
        // Same condition as the constructor, evaluated first so a negative amount returns false
        // without throwing. The two tests must stay in step, or a true result could be followed by
        // an exception from the constructor.
        if (lumen.LessThan(Lumen.Zero,Lumen.Zero))
          {
            // On failure the out value is MinValue, which is Zero. Passing -3 lm gives false and a
            // flux of 0 lm, not the rejected input. MinValue copies Zero during static
            // initialization, which runs top to bottom, so it must stay declared after Zero.
            luminousFlux = MinValue;
            return false;
          }
        // The constructor's own check cannot fail here because the identical condition was just
        // ruled out.
        luminousFlux = new LuminousFlux(lumen);
        return true;
      }

    /// <summary>
    /// Creates an instance of <see cref="LuminousFlux" /> if the supplied value is valid. An exception is thrown otherwise.
    /// </summary>
    /// <param name="lumen">Value to be verified.</param>
    /// <returns>An instance representing the supplied <see cref="Lumen" />.</returns>
    /// <exception cref="ArgumentOutOfRangeException">Raised when the supplied value has a negative value.</exception>
    [MustUseReturnValue]
    public static LuminousFlux CreateOrThrow(Lumen lumen) => new LuminousFlux(lumen);

    /// <summary>
    /// Calculates the sum of two <see cref="LuminousFlux" />.
    /// </summary>
    /// <param name="left"><see cref="LuminousFlux" /> to be summed with <see cref='right' />.</param>
    /// <param name="right"><see cref="LuminousFlux" /> to be summed with <see cref='left' />.</param>
    /// <returns>An <see cref="LuminousFlux" /> representing the result.</returns>
    public static LuminousFlux operator +(LuminousFlux left,LuminousFlux right) => new LuminousFlux(left.Lumen + right.Lumen);

    /// <summary>
    /// Calculates the difference between two <see cref="LuminousFlux" />.
    /// </summary>
    /// <param name="left"><see cref="LuminousFlux" /> to be subtracted from.</param>
    /// <param name="right"><see cref="LuminousFlux" /> to be subtracted from <see cref='left' />.</param>
    /// <returns>An <see cref="Lumen" /> representing the result of the calculation.</returns>
    public static Lumen operator -(LuminousFlux left,LuminousFlux right) => left.Lumen - right.Lumen;

    /// <summary>
    /// Calculates the additive inverse of the supplied <see cref="LuminousFlux" />.
    /// </summary>
    /// <param name="luminousFlux">The <see cref="LuminousFlux" /> whose additive inverse will be calculated.</param>
    /// <returns><see cref="Lumen" /> representing the additive inverse.</returns>
    public static Lumen operator -(LuminousFlux luminousFlux) => -luminousFlux.Lumen;

    /// <summary>
    /// Calculates the sum of <see cref="LuminousFlux" /> and <see cref="Lumen" />.
    /// </summary>
    /// <param name="luminousFlux">The <see cref="LuminousFlux" /> to be summed with <see cref='lumen' />.</param>
    /// <param name="lumen">The <see cref="Lumen" /> to be summed with <see cref='luminousFlux' />.</param>
    /// <returns><see cref="Lumen" /> representing the result.</returns>
    public static Lumen operator +(LuminousFlux luminousFlux,Lumen lumen) => luminousFlux.Lumen + lumen;

    /// <summary>
    /// Calculates the sum of <see cref="Lumen" /> and <see cref="LuminousFlux" />.
    /// </summary>
    /// <param name="lumen">The <see cref="Lumen" /> to be summed with <see cref='luminousFlux' />.</param>
    /// <param name="luminousFlux">The <see cref="LuminousFlux" /> to be summed with <see cref='lumen' />.</param>
    /// <returns><see cref="Lumen" /> representing the result.</returns>
    public static Lumen operator +(Lumen lumen,LuminousFlux luminousFlux) => lumen + luminousFlux.Lumen;

    /// <summary>
    /// Calculates the difference between <see cref="LuminousFlux" /> and <see cref="Lumen" />.
    /// </summary>
    /// <param name="luminousFlux">The <see cref="LuminousFlux" /> to be subtracted from.</param>
    /// <param name="lumen">The <see cref="Lumen" /> to be subtracted from <see cref='luminousFlux' />.</param>
    /// <returns><see cref="Lumen" /> representing the result.</returns>
    public static Lumen operator -(LuminousFlux luminousFlux,Lumen lumen) => luminousFlux.Lumen - lumen;

    /// <summary>
    /// Calculates the difference between <see cref="Lumen" /> and <see cref="LuminousFlux" />.
    /// </summary>
    /// <param name="lumen">The <see cref="Lumen" /> to be subtracted from.</param>
    /// <param name="luminousFlux">The <see cref="LuminousFlux" /> to be subtracted from <see cref='lumen' />.</param>
    /// <returns><see cref="Lumen" />.</returns>
    public static Lumen operator -(Lumen lumen,LuminousFlux luminousFlux) => lumen - luminousFlux.Lumen;

    /// <summary>
    /// Calculates the product between <see cref='luminousFlux' /> and <see cref='scale' />.
    /// </summary>
    /// <param name="luminousFlux"><see cref="LuminousFlux" /> to be multiplied by <see cref='scale' />.</param>
    /// <param name="scale"><see cref="double" /> to be multiplied by <see cref='luminousFlux' />.</param>
    /// <returns><see cref="Lumen" /> representing the result.</returns>
    public static Lumen operator *(LuminousFlux luminousFlux,double scale) => luminousFlux.Lumen * scale;

    /// <summary>
    /// Calculates the product between <see cref='scale' /> and <see cref='luminousFlux' />.
    /// </summary>
    /// <param name="scale"><see cref="double" /> to be multiplied by <see cref='luminousFlux' />.</param>
    /// <param name="luminousFlux"><see cref='LuminousFlux' /> to be multiplied by <see cref='scale' />.</param>
    /// <returns><see cref="Lumen" /> representing the result.</returns>
    public static Lumen operator *(double scale,LuminousFlux luminousFlux) => scale * luminousFlux.Lumen;

    /// <summary>
    /// Calculates the product between <see cref='luminousFlux' /> and <see cref='ratio' />.
    /// </summary>
    /// <param name="luminousFlux"><see cref='LuminousFlux' /> to be multiplied by <see cref='ratio' />.</param>
    /// <param name="ratio"><see cref='NonNegativeScalar' /> to be multiplied by <see cref='luminousFlux' />.</param>
    /// <returns><see cref="LuminousFlux" /> representing the result.</returns>
    public static LuminousFlux operator *(LuminousFlux luminousFlux,NonNegativeScalar ratio) => new LuminousFlux(luminousFlux.Lumen * ratio);

    /// <summary>
    /// Calculates the product between <see cref='ratio' /> and <see cref='luminousFlux' />.
    /// </summary>
    /// <param name="ratio"><see cref='NonNegativeScalar' /> to be multiplied by <see cref='luminousFlux' />.</param>
    /// <param name="luminousFlux"><see cref='LuminousFlux' /> to be multiplied by <see cref='ratio' />.</param>
    /// <returns><see cref="LuminousFlux" /> representing the result.</returns>
    public static LuminousFlux operator *(NonNegativeScalar ratio,LuminousFlux luminousFlux) => new LuminousFlux(ratio * luminousFlux.Lumen);

    /// <summary>
    /// Calculates the quotient of <see cref='luminousFlux' /> and <see cref='scale' />.
    /// </summary>
    /// <param name="luminousFlux"><see cref="LuminousFlux" /> to be divided by <see cref='scale' />.</param>
    /// <param name="scale"><see cref="double" /> dividing <see cref='luminousFlux' />.</param>
    /// <returns><see cref="Lumen" /> representing the result.</returns>
    public static Lumen operator /(LuminousFlux luminousFlux,double scale) => scale.IsZero(1e-05) == false
                                                                                  ? luminousFlux.Lumen / scale
                                                                                  : throw new DivideByZeroException(nameof(scale));

    /// <summary>
    /// Calculates the quotient of <see cref='left' /> and <see cref='right' />.
    /// </summary>
    /// <param name="left"><see cref="LuminousFlux" /> to be divided by <see cref='right' />.</param>
    /// <param name="right"><see cref="LuminousFlux" /> dividing <see cref='left' />.</param>
    /// <returns><see cref="NonNegativeScalar" /> representing the result.</returns>
    public static NonNegativeScalar operator /(LuminousFlux left,LuminousFlux right) => right.Equals(Zero,Epsilon) == false
                                                                        ? ValueObjectsAccess.NonNegativeScalar.CreateOrThrow(left.Lumen /right.Lumen)
                                                                        : throw new DivideByZeroException(nameof(right));

    /// <inheritdoc />
    public override bool Equals(object obj) => obj is LuminousFlux luminousFlux &&
                                               Equals(luminousFlux);
  }
