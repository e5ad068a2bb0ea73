using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Extensions;

namespace Prisarix.Common.ValueObjects.HVAC;

/// <summary>
/// Represents a <see cref="PressurePerUnit" />
/// </summary>
[PublicAPI]
[StructLayout(LayoutKind.Sequential)]
public readonly partial struct PressurePerUnit : IEquatable<PressurePerUnit>
  {
    /// <summary>
    /// Represents the zero
    /// </summary>
    public static readonly PressurePerUnit Zero = new(PascalPerMeter.Zero);

    /// <summary>
    /// Represents the maximum value of <see cref="PressurePerUnit" />
    /// </summary>
    public static readonly PressurePerUnit MaxValue = new(PascalPerMeter.MaxValue);

    /// <summary>
    /// Represents the minimum value of <see cref="PressurePerUnit" />
    /// </summary>
    public static readonly PressurePerUnit MinValue = Zero;

    /// <summary>
    /// Represents the default <see cref="PressurePerUnit" />
    /// </summary>
    public static readonly PressurePerUnit Default = Zero;

    /// <summary>
    /// Represents an <see cref="PressurePerUnit" /> instance that is considered to be epsilon than zero.
    /// </summary>
    public static readonly PressurePerUnit Epsilon = new(PascalPerMeter.Epsilon);

    /// <summary>
    /// Represents the amount of <see cref="PressurePerUnit" />
    /// </summary>
    public readonly PascalPerMeter PascalPerMeter;

    /// <summary>
    /// Initializes a new instance of the <see cref="PressurePerUnit" />
    /// </summary>
    /// <param name="pascalPerMeter">Represents the amount of <see cref="PressurePerUnit" />.</param>
    /// <exception cref="ArgumentOutOfRangeException">Raised when the supplied <see cref='pascalPerMeter' /> has a negative value.</exception>
    internal PressurePerUnit(PascalPerMeter pascalPerMeter)
      {
        // Every PressurePerUnit is created through this check: CreateOrThrow, TryCreate, the sum
        // of two values and both NonNegativeScalar products. A zero amount is allowed, which is
        // what lets Zero, MinValue and Default be built here. Multiplying by a Length does not
        // come back through this constructor; it builds a Pressure from PascalPerMeter times
        // Meter. For example, 50 Pa/m over 12 m gives 600 Pa.
        if (pascalPerMeter.LessThan(PascalPerMeter.Zero,PascalPerMeter.Zero))
          {
            // The rejected Pa/m amount is attached as ActualValue, with a null message so the
            // framework supplies its default text. Differences, negation and double scaling return
            // a bare PascalPerMeter because they may be negative and would otherwise be thrown out
            // here.
            throw new ArgumentOutOfRangeException(nameof(pascalPerMeter),pascalPerMeter,null);
          }
        // Assignment follows validation, so a readonly instance never holds an amount that failed
        // the check.
        PascalPerMeter = pascalPerMeter;
      }

    /// <summary>
    /// Verifies whether the supplied value can be used to instantiate an <see cref="PressurePerUnit" />.
    /// </summary>
    /// <param name="pascalPerMeter">Value to be verified</param>
    /// <param name="pressurePerUnit">Instance representing the supplied pascalPerMeter.</param>
    /// <returns>True if an <see cref="PressurePerUnit" /> can be instantiated with the supplied value, otherwise false.</returns>
    [MustUseReturnValue]
    public static bool TryCreate(PascalPerMeter pascalPerMeter,
                                 out PressurePerUnit pressurePerUnit)
      {
        // Same condition as the constructor, tested first so that an invalid amount is reported by
        // returning false. The two checks must stay identical, or a true result here could be
        // followed by an exception from the constructor.
        if (pascalPerMeter.LessThan(PascalPerMeter.Zero,PascalPerMeter.Zero))
          {
            // MinValue is Zero, so a failed call leaves 0 Pa/m in the out parameter, not the
            // rejected amount. -4 Pa/m gives false and 0 Pa/m. MinValue copies Zero during static
            // initialization, which runs in textual order, so it must remain declared after Zero.
            pressurePerUnit = MinValue;
            return false;
          }
        // The constructor cannot throw here because its condition was just ruled out. The ratio of
        // two PressurePerUnit values passes its quotient to NonNegativeScalar.CreateOrThrow after
        // rejecting a divisor equal to Zero within Epsilon.
        pressurePerUnit = new PressurePerUnit(pascalPerMeter);
        return true;
      }

    /// <summary>
    /// Creates an instance of <see cref="PressurePerUnit" /> if the supplied value is valid. An exception is thrown otherwise.
    /// </summary>
    /// <param name="pascalPerMeter">Value to be verified.</param>
    /// <returns>An instance representing the supplied <see cref="PascalPerMeter" />.</returns>
    /// <exception cref="ArgumentOutOfRangeException">Raised when the supplied value has a negative value.</exception>
    [MustUseReturnValue]
    public static PressurePerUnit CreateOrThrow(PascalPerMeter pascalPerMeter) => new PressurePerUnit(pascalPerMeter);

    /// <summary>
    /// Calculates the sum of two <see cref="PressurePerUnit" />.
    /// </summary>
    /// <param name="left"><see cref="PressurePerUnit" /> to be summed with <see cref='right' />.</param>
    /// <param name="right"><see cref="PressurePerUnit" /> to be summed with <see cref='left' />.</param>
    /// <returns>An <see cref="PressurePerUnit" /> representing the result.</returns>
    public static PressurePerUnit operator +(PressurePerUnit left,
                                             PressurePerUnit right) => new PressurePerUnit(left.PascalPerMeter + right.PascalPerMeter);

    /// <summary>
    /// Calculates the difference between two <see cref="PressurePerUnit" />.
    /// </summary>
    /// <param name="left"><see cref="PressurePerUnit" /> to be subtracted from.</param>
    /// <param name="right"><see cref="PressurePerUnit" /> to be subtracted from <see cref='left' />.</param>
    /// <returns>An <see cref="PascalPerMeter" /> representing the result of the calculation.</returns>
    public static PascalPerMeter operator -(PressurePerUnit left,
                                            PressurePerUnit right) => left.PascalPerMeter - right.PascalPerMeter;

    /// <summary>
    /// Calculates the additive inverse of the supplied <see cref="PressurePerUnit" />.
    /// </summary>
    /// <param name="pressurePerUnit">The <see cref="PressurePerUnit" /> whose additive inverse will be calculated.</param>
    /// <returns><see cref="PascalPerMeter" /> representing the additive inverse.</returns>
    public static PascalPerMeter operator -(PressurePerUnit pressurePerUnit) => -pressurePerUnit.PascalPerMeter;

    /// <summary>
    /// Calculates the sum of <see cref="PressurePerUnit" /> and <see cref="PascalPerMeter" />.
    /// </summary>
    /// <param name="pressurePerUnit">The <see cref="PressurePerUnit" /> to be summed with <see cref='pascalPerMeter' />.</param>
    /// <param name="pascalPerMeter">The <see cref="PascalPerMeter" /> to be summed with <see cref='pressurePerUnit' />.</param>
    /// <returns><see cref="PascalPerMeter" /> representing the result.</returns>
    public static PascalPerMeter operator +(PressurePerUnit pressurePerUnit,
                                            PascalPerMeter pascalPerMeter) => pressurePerUnit.PascalPerMeter + pascalPerMeter;

    /// <summary>
    /// Calculates the sum of <see cref="PascalPerMeter" /> and <see cref="PressurePerUnit" />.
    /// </summary>
    /// <param name="pascalPerMeter">The <see cref="PascalPerMeter" /> to be summed with <see cref='pressurePerUnit' />.</param>
    /// <param name="pressurePerUnit">The <see cref="PressurePerUnit" /> to be summed with <see cref='pascalPerMeter' />.</param>
    /// <returns><see cref="PascalPerMeter" /> representing the result.</returns>
    public static PascalPerMeter operator +(PascalPerMeter pascalPerMeter,
                                            PressurePerUnit pressurePerUnit) => pascalPerMeter + pressurePerUnit.PascalPerMeter;

    /// <summary>
    /// Calculates the difference between <see cref="PressurePerUnit" /> and <see cref="PascalPerMeter" />.
    /// </summary>
    /// <param name="pressurePerUnit">The <see cref="PressurePerUnit" /> to be subtracted from.</param>
    /// <param name="pascalPerMeter">The <see cref="PascalPerMeter" /> to be subtracted from <see cref='pressurePerUnit' />.</param>
    /// <returns><see cref="PascalPerMeter" /> representing the result.</returns>
    public static PascalPerMeter operator -(PressurePerUnit pressurePerUnit,
                                            PascalPerMeter pascalPerMeter) => pressurePerUnit.PascalPerMeter - pascalPerMeter;

    /// <summary>
    /// Calculates the difference between <see cref="PascalPerMeter" /> and <see cref="PressurePerUnit" />.
    /// </summary>
    /// <param name="pascalPerMeter">The <see cref="PascalPerMeter" /> to be subtracted from.</param>
    /// <param name="pressurePerUnit">The <see cref="PressurePerUnit" /> to be subtracted from <see cref='pascalPerMeter' />.</param>
    /// <returns><see cref="PascalPerMeter" />.</returns>
    public static PascalPerMeter operator -(PascalPerMeter pascalPerMeter,
                                            PressurePerUnit pressurePerUnit) => pascalPerMeter - pressurePerUnit.PascalPerMeter;

    /// <summary>
    /// Calculates the product between <see cref='pressurePerUnit' /> and <see cref='scale' />.
    /// </summary>
    /// <param name="pressurePerUnit"><see cref="PressurePerUnit" /> to be multiplied by <see cref='scale' />.</param>
    /// <param name="scale"><see cref="double" /> to be multiplied by <see cref='pressurePerUnit' />.</param>
    /// <returns><see cref="PascalPerMeter" /> representing the result.</returns>
    public static PascalPerMeter operator *(PressurePerUnit pressurePerUnit,
                                            double scale) => pressurePerUnit.PascalPerMeter * scale;

    /// <summary>
    /// Calculates the product between <see cref='scale' /> and <see cref='pressurePerUnit' />.
    /// </summary>
    /// <param name="scale"><see cref="double" /> to be multiplied by <see cref='pressurePerUnit' />.</param>
    /// <param name="pressurePerUnit"><see cref='PressurePerUnit' /> to be multiplied by <see cref='scale' />.</param>
    /// <returns><see cref="PascalPerMeter" /> representing the result.</returns>
    public static PascalPerMeter operator *(double scale,
                                            PressurePerUnit pressurePerUnit) => scale * pressurePerUnit.PascalPerMeter;

    /// <summary>
    /// Calculates the product between <see cref='pressurePerUnit' /> and <see cref='ratio' />.
    /// </summary>
    /// <param name="pressurePerUnit"><see cref='PressurePerUnit' /> to be multiplied by <see cref='ratio' />.</param>
    /// <param name="ratio"><see cref='NonNegativeScalar' /> to be multiplied by <see cref='pressurePerUnit' />.</param>
    /// <returns><see cref="PressurePerUnit" /> representing the result.</returns>
    public static PressurePerUnit operator *(PressurePerUnit pressurePerUnit,
                                             NonNegativeScalar ratio) => new PressurePerUnit(pressurePerUnit.PascalPerMeter * ratio);

    /// <summary>
    /// Calculates the product between <see cref='ratio' /> and <see cref='pressurePerUnit' />.
    /// </summary>
    /// <param name="ratio"><see cref='NonNegativeScalar' /> to be multiplied by <see cref='pressurePerUnit' />.</param>
    /// <param name="pressurePerUnit"><see cref='PressurePerUnit' /> to be multiplied by <see cref='ratio' />.</param>
    /// <returns><see cref="PressurePerUnit" /> representing the result.</returns>
    public static PressurePerUnit operator *(NonNegativeScalar ratio,
                                             PressurePerUnit pressurePerUnit) => new PressurePerUnit(ratio * pressurePerUnit.PascalPerMeter);

    /// <summary>
    /// Calculates the product between <see cref='pressurePerUnit' /> and <see cref='length' />.
    /// </summary>
    /// <param name="pressurePerUnit"><see cref='PressurePerUnit' /> to be multiplied by <see cref='length' />.</param>
    /// <param name="length"><see cref='Length' /> to be multiplied by <see cref='pressurePerUnit' />.</param>
    /// <returns><see cref="Pressure" /> representing the result.</returns>
    public static Pressure operator *(PressurePerUnit pressurePerUnit,
                                      Length length) => new Pressure(pressurePerUnit.PascalPerMeter * length.Meter);

    /// <summary>
    /// Calculates the product between <see cref='length' /> and <see cref='pressurePerUnit' />.
    /// </summary>
    /// <param name="length"><see cref='Length' /> to be multiplied by <see cref='pressurePerUnit' />.</param>
    /// <param name="pressurePerUnit"><see cref='PressurePerUnit' /> to be multiplied by <see cref='length' />.</param>
    /// <returns><see cref="Pressure" /> representing the result.</returns>
    public static Pressure operator *(Length length,
                                      PressurePerUnit pressurePerUnit) => new Pressure(length.Meter * pressurePerUnit.PascalPerMeter);

    /// <summary>
    /// Calculates the quotient of <see cref='pressurePerUnit' /> and <see cref='scale' />.
    /// </summary>
    /// <param name="pressurePerUnit"><see cref="PressurePerUnit" /> to be divided by <see cref='scale' />.</param>
    /// <param name="scale"><see cref="double" /> dividing <see cref='pressurePerUnit' />.</param>
    /// <returns><see cref="PascalPerMeter" /> representing the result.</returns>
    public static PascalPerMeter operator /(PressurePerUnit pressurePerUnit,
                                            double scale) => scale.IsZero(1e-05) == false
                                                                 ? pressurePerUnit.PascalPerMeter / scale
                                                                 : throw new DivideByZeroException(nameof(scale));

    /// <summary>
    /// Calculates the quotient of <see cref='left' /> and <see cref='right' />.
    /// </summary>
    /// <param name="left"><see cref="PressurePerUnit" /> to be divided by <see cref='right' />.</param>
    /// <param name="right"><see cref="PressurePerUnit" /> dividing <see cref='left' />.</param>
    /// <returns><see cref="NonNegativeScalar" /> representing the result.</returns>
    public static NonNegativeScalar operator /(PressurePerUnit left,
                                               PressurePerUnit right) => right.Equals(Zero,Epsilon) == false
                                                                             ? ValueObjectsAccess.NonNegativeScalar.CreateOrThrow(left.PascalPerMeter / right.PascalPerMeter)
                                                                             : throw new DivideByZeroException(nameof(right));

    /// <inheritdoc />
    public override bool Equals(object obj) => obj is PressurePerUnit pressurePerUnit &&
                                               Equals(pressurePerUnit);
  }
