using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Extensions;

namespace Prisarix.Common.ValueObjects.Lighting;

/// <summary>
/// Represents a <see cref="Luminance" />
/// </summary>
[PublicAPI]
[StructLayout(LayoutKind.Sequential)]
public readonly partial struct Luminance : IEquatable<Luminance>
  {
    /// <summary>
    /// Represents the zero
    /// </summary>
    public static readonly Luminance Zero = new(CandelaPerSquareMeter.Zero);

    /// <summary>
    /// Represents an <see cref="Luminance" /> instance that is considered to be epsilon than zero.
    /// </summary>
    public static readonly Luminance Epsilon = new(CandelaPerSquareMeter.Epsilon);

    /// <summary>
    /// Represents the maximum value of <see cref="Luminance" />
    /// </summary>
    public static readonly Luminance MaxValue = new(CandelaPerSquareMeter.MaxValue);

    /// <summary>
    /// Represents the minimum value of <see cref="Luminance" />
    /// </summary>
    public static readonly Luminance MinValue = Zero;

    /// <summary>
    /// Represents the default <see cref="Luminance" />
    /// </summary>
    public static readonly Luminance Default = Zero;

    /// <summary>
    /// Represents the amount of <see cref="Luminance" />
    /// </summary>
    public readonly CandelaPerSquareMeter CandelaPerSquareMeter;

    /// <summary>
    /// Initializes a new instance of the <see cref="Luminance" />
    /// </summary>
    /// <param name="candelaPerSquareMeter">Represents the amount of <see cref="Luminance" />.</param>
    /// <exception cref="ArgumentOutOfRangeException">Raised when the supplied <see cref='candelaPerSquareMeter' /> has a negative value.</exception>
    internal Luminance(CandelaPerSquareMeter candelaPerSquareMeter)
      {
        // Every way to build a Luminance ends in this constructor: CreateOrThrow, TryCreate, the
        // sum of two Luminance values and both products with a NonNegativeScalar. This check is
        // what keeps the stored amount non-negative. Zero itself passes, which is why Zero,
        // MinValue and Default can be built through it. The ratio operator passes left / right
        // straight to NonNegativeScalar.CreateOrThrow without a sign check of its own.
        if (candelaPerSquareMeter.LessThan(CandelaPerSquareMeter.Zero,CandelaPerSquareMeter.Zero))
          {
            // The rejected amount travels with the exception as ActualValue, and the null message
            // lets the framework supply its default out-of-range text. Subtraction, negation and
            // scaling by a double return a bare CandelaPerSquareMeter instead of a Luminance
            // because their results may be negative and would be thrown out here.
            throw new ArgumentOutOfRangeException(nameof(candelaPerSquareMeter),candelaPerSquareMeter,null);
          }
        // The amount is assigned only after the check, so a readonly instance never holds a value
        // that failed it.
        CandelaPerSquareMeter = candelaPerSquareMeter;
      }

    /// <summary>
    /// Verifies whether the supplied value can be used to instantiate an <see cref="Luminance" />.
    /// </summary>
    /// <param name="candelaPerSquareMeter">Value to be verified</param>
    /// <param name="luminance">Instance representing the supplied candelaPerSquareMeter.</param>
    /// <returns>True if an <see cref="Luminance" /> can be instantiated with the supplied value, otherwise false.</returns>
    [MustUseReturnValue]
    public static bool TryCreate(CandelaPerSquareMeter candelaPerSquareMeter,
                                 out Luminance luminance)
      {
        // This repeats the constructor's test so that a negative amount yields false instead of an
        // exception. Keep the two conditions identical. If they drift apart, TryCreate can report
        // true and still throw from the constructor below.
        if (candelaPerSquareMeter.LessThan(CandelaPerSquareMeter.Zero,CandelaPerSquareMeter.Zero))
          {
            // MinValue is Zero, so a caller that ignores the false result gets a zero luminance
            // rather than the rejected amount. For an input of -0.5 cd/m² the out value is 0
            // cd/m². MinValue holds Zero only because static field initializers run in textual
            // order and it is declared after Zero.
            luminance = MinValue;
            return false;
          }
        // The constructor checks again, but with the identical condition already passed above it
        // cannot throw here.
        luminance = new Luminance(candelaPerSquareMeter);
        return true;
      }

    /// <summary>
    /// Creates an instance of <see cref="Luminance" /> if the supplied value is valid. An exception is thrown otherwise.
    /// </summary>
    /// <param name="candelaPerSquareMeter">Value to be verified.</param>
    /// <returns>An instance representing the supplied <see cref="CandelaPerSquareMeter" />.</returns>
    /// <exception cref="ArgumentOutOfRangeException">Raised when the supplied value has a negative value.</exception>
    [MustUseReturnValue]
    public static Luminance CreateOrThrow(CandelaPerSquareMeter candelaPerSquareMeter) => new Luminance(candelaPerSquareMeter);

    /// <summary>
    /// Calculates the sum of two <see cref="Luminance" />.
    /// </summary>
    /// <param name="left"><see cref="Luminance" /> to be summed with <see cref='right' />.</param>
    /// <param name="right"><see cref="Luminance" /> to be summed with <see cref='left' />.</param>
    /// <returns>An <see cref="Luminance" /> representing the result.</returns>
    public static Luminance operator +(Luminance left,Luminance right) => new Luminance(left.CandelaPerSquareMeter + right.CandelaPerSquareMeter);

    /// <summary>
    /// Calculates the difference between two <see cref="Luminance" />.
    /// </summary>
    /// <param name="left"><see cref="Luminance" /> to be subtracted from.</param>
    /// <param name="right"><see cref="Luminance" /> to be subtracted from <see cref='left' />.</param>
    /// <returns>An <see cref="CandelaPerSquareMeter" /> representing the result of the calculation.</returns>
    public static CandelaPerSquareMeter operator -(Luminance left,Luminance right) => left.CandelaPerSquareMeter - right.CandelaPerSquareMeter;

    /// <summary>
    /// Calculates the additive inverse of the supplied <see cref="Luminance" />.
    /// </summary>
    /// <param name="luminance">The <see cref="Luminance" /> whose additive inverse will be calculated.</param>
    /// <returns><see cref="CandelaPerSquareMeter" /> representing the additive inverse.</returns>
    public static CandelaPerSquareMeter operator -(Luminance luminance) => -luminance.CandelaPerSquareMeter;

    /// <summary>
    /// Calculates the sum of <see cref="Luminance" /> and <see cref="CandelaPerSquareMeter" />.
    /// </summary>
    /// <param name="luminance">The <see cref="Luminance" /> to be summed with <see cref='candelaPerSquareMeter' />.</param>
    /// <param name="candelaPerSquareMeter">The <see cref="CandelaPerSquareMeter" /> to be summed with <see cref='luminance' />.</param>
    /// <returns><see cref="CandelaPerSquareMeter" /> representing the result.</returns>
    public static CandelaPerSquareMeter operator +(Luminance luminance,CandelaPerSquareMeter candelaPerSquareMeter) => luminance.CandelaPerSquareMeter + candelaPerSquareMeter;

    /// <summary>
    /// Calculates the sum of <see cref="CandelaPerSquareMeter" /> and <see cref="Luminance" />.
    /// </summary>
    /// <param name="candelaPerSquareMeter">The <see cref="CandelaPerSquareMeter" /> to be summed with <see cref='luminance' />.</param>
    /// <param name="luminance">The <see cref="Luminance" /> to be summed with <see cref='candelaPerSquareMeter' />.</param>
    /// <returns><see cref="CandelaPerSquareMeter" /> representing the result.</returns>
    public static CandelaPerSquareMeter operator +(CandelaPerSquareMeter candelaPerSquareMeter,Luminance luminance) => candelaPerSquareMeter + luminance.CandelaPerSquareMeter;

    /// <summary>
    /// Calculates the difference between <see cref="Luminance" /> and <see cref="CandelaPerSquareMeter" />.
    /// </summary>
    /// <param name="luminance">The <see cref="Luminance" /> to be subtracted from.</param>
    /// <param name="candelaPerSquareMeter">The <see cref="CandelaPerSquareMeter" /> to be subtracted from <see cref='luminance' />.</param>
    /// <returns><see cref="CandelaPerSquareMeter" /> representing the result.</returns>
    public static CandelaPerSquareMeter operator -(Luminance luminance,CandelaPerSquareMeter candelaPerSquareMeter) => luminance.CandelaPerSquareMeter - candelaPerSquareMeter;

    /// <summary>
    /// Calculates the difference between <see cref="CandelaPerSquareMeter" /> and <see cref="Luminance" />.
    /// </summary>
    /// <param name="candelaPerSquareMeter">The <see cref="CandelaPerSquareMeter" /> to be subtracted from.</param>
    /// <param name="luminance">The <see cref="Luminance" /> to be subtracted from <see cref='candelaPerSquareMeter' />.</param>
    /// <returns><see cref="CandelaPerSquareMeter" />.</returns>
    public static CandelaPerSquareMeter operator -(CandelaPerSquareMeter candelaPerSquareMeter,Luminance luminance) => candelaPerSquareMeter - luminance.CandelaPerSquareMeter;

    /// <summary>
    /// Calculates the product between <see cref='luminance' /> and <see cref='scale' />.
    /// </summary>
    /// <param name="luminance"><see cref="Luminance" /> to be multiplied by <see cref='scale' />.</param>
    /// <param name="scale"><see cref="double" /> to be multiplied by <see cref='luminance' />.</param>
    /// <returns><see cref="CandelaPerSquareMeter" /> representing the result.</returns>
    public static CandelaPerSquareMeter operator *(Luminance luminance,double scale) => luminance.CandelaPerSquareMeter * scale;

    /// <summary>
    /// Calculates the product between <see cref='scale' /> and <see cref='luminance' />.
    /// </summary>
    /// <param name="scale"><see cref="double" /> to be multiplied by <see cref='luminance' />.</param>
    /// <param name="luminance"><see cref='Luminance' /> to be multiplied by <see cref='scale' />.</param>
    /// <returns><see cref="CandelaPerSquareMeter" /> representing the result.</returns>
    public static CandelaPerSquareMeter operator *(double scale,Luminance luminance) => scale * luminance.CandelaPerSquareMeter;

    /// <summary>
    /// Calculates the product between <see cref='luminance' /> and <see cref='ratio' />.
    /// </summary>
    /// <param name="luminance"><see cref='Luminance' /> to be multiplied by <see cref='ratio' />.</param>
    /// <param name="ratio"><see cref='NonNegativeScalar' /> to be multiplied by <see cref='luminance' />.</param>
    /// <returns><see cref="Luminance" /> representing the result.</returns>
    public static Luminance operator *(Luminance luminance,NonNegativeScalar ratio) => new Luminance(luminance.CandelaPerSquareMeter * ratio);

    /// <summary>
    /// Calculates the product between <see cref='ratio' /> and <see cref='luminance' />.
    /// </summary>
    /// <param name="ratio"><see cref='NonNegativeScalar' /> to be multiplied by <see cref='luminance' />.</param>
    /// <param name="luminance"><see cref='Luminance' /> to be multiplied by <see cref='ratio' />.</param>
    /// <returns><see cref="Luminance" /> representing the result.</returns>
    public static Luminance operator *(NonNegativeScalar ratio,Luminance luminance) => new Luminance(ratio * luminance.CandelaPerSquareMeter);

    /// <summary>
    /// Calculates the quotient of <see cref='luminance' /> and <see cref='scale' />.
    /// </summary>
    /// <param name="luminance"><see cref="Luminance" /> to be divided by <see cref='scale' />.</param>
    /// <param name="scale"><see cref="double" /> dividing <see cref='luminance' />.</param>
    /// <returns><see cref="CandelaPerSquareMeter" /> representing the result.</returns>
    public static CandelaPerSquareMeter operator /(Luminance luminance,double scale) => scale.IsZero(1e-05) == false
                                                                                  ? luminance.CandelaPerSquareMeter / scale
                                                                                  : throw new DivideByZeroException(nameof(scale));

    /// <summary>
    /// Calculates the quotient of <see cref='left' /> and <see cref='right' />.
    /// </summary>
    /// <param name="left"><see cref="Luminance" /> to be divided by <see cref='right' />.</param>
    /// <param name="right"><see cref="Luminance" /> dividing <see cref='left' />.</param>
    /// <returns><see cref="NonNegativeScalar" /> representing the result.</returns>
    public static NonNegativeScalar operator /(Luminance left,Luminance right) => right.Equals(Zero,Epsilon) == false
                                                                        ? ValueObjectsAccess.NonNegativeScalar.CreateOrThrow(left.CandelaPerSquareMeter /right.CandelaPerSquareMeter)
                                                                        : throw new DivideByZeroException(nameof(right));

    /// <inheritdoc />
    public override bool Equals(object obj) => obj is Luminance luminance &&
                                               Equals(luminance);
  }
