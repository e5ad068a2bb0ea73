/*
 * Models a density in kilograms per cubic meter as a sealed class whose value must be at least
 * twice KilogramPerCubicMeter.Epsilon. The internal constructor, TryCreate and CreateOrThrow all
 * apply that lower bound. Only adding two densities returns a Density; the other operators return
 * a raw KilogramPerCubicMeter or a NonNegativeScalar, since their results may break the bound.
 * DensityEpsilon wraps a non-negative KilogramPerCubicMeter value.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Extensions;

namespace Prisarix.Common.ValueObjects.Common;

#nullable enable

[PublicAPI]
public sealed partial class Density : IEquatable<Density>
{
    /// <summary>
    /// Must stay declared above the fields below it. Static initializers run in textual order, and
    /// the constructor reads this field while MaxValue, MinValue and Default are being built.
    /// </summary>
    private static readonly KilogramPerCubicMeter MinKilogramPerCubicMeterValue =
        KilogramPerCubicMeter.Epsilon * 2;

    public static readonly DensityEpsilon Epsilon = new(KilogramPerCubicMeter.Epsilon);

    public static readonly Density MaxValue = new(KilogramPerCubicMeter.MaxValue);
  
    public static readonly Density MinValue = new(MinKilogramPerCubicMeterValue);

    public static readonly Density Default =
        new(ValueObjectsAccess.KilogramPerCubicMeter.FromKilogramPerCubicMeter(1));

    public readonly KilogramPerCubicMeter KilogramPerCubicMeter;

    internal Density(KilogramPerCubicMeter kilogramPerCubicMeter)
    {
        // LessThan with a zero tolerance makes this an exact comparison, so a value exactly at the
        // minimum is accepted.
        if (kilogramPerCubicMeter.LessThan(MinKilogramPerCubicMeterValue, KilogramPerCubicMeter.Zero))
            throw new ArgumentOutOfRangeException(nameof(kilogramPerCubicMeter), kilogramPerCubicMeter, null);

        KilogramPerCubicMeter = kilogramPerCubicMeter;
    }

    [MustUseReturnValue]
    public static bool TryCreate(KilogramPerCubicMeter kilogramPerCubicMeter,
                                 [MaybeNullWhen(false)] out Density density)
    {
        if (kilogramPerCubicMeter.LessThan(MinKilogramPerCubicMeterValue, KilogramPerCubicMeter.Zero))
        {
            // Null is returned only together with false, which MaybeNullWhen(false) tells the
            // compiler.
            density = null;
            return false;
        }

        density = new Density(kilogramPerCubicMeter);
        return true;
    }

    [MustUseReturnValue]
    public static Density CreateOrThrow(KilogramPerCubicMeter kilogramPerCubicMeter)
    {
        return new Density(kilogramPerCubicMeter);
    }

    // -------------------
    #region Math Operators

    public static Density operator +(Density left, Density right)
    {
        Guard.ThrowIf.Argument.IsNull(left);
        Guard.ThrowIf.Argument.IsNull(right);

        // Two valid densities sum to at least the minimum, so this constructor check cannot reject
        // the result.
        return new Density(left.KilogramPerCubicMeter + right.KilogramPerCubicMeter);
    }

    /// <summary>
    /// Returns the raw unit because the difference can be zero or negative, so 500 - 800 gives -300
    /// kg/m³.
    /// </summary>
    public static KilogramPerCubicMeter operator -(Density left, Density right)
    {
        Guard.ThrowIf.Argument.IsNull(left);
        Guard.ThrowIf.Argument.IsNull(right);

        return left.KilogramPerCubicMeter - right.KilogramPerCubicMeter;
    }

    public static KilogramPerCubicMeter operator -(Density density)
    {
        Guard.ThrowIf.Argument.IsNull(density);

        return -density.KilogramPerCubicMeter;
    }

    public static KilogramPerCubicMeter operator +(Density density, KilogramPerCubicMeter kilogramPerCubicMeter)
    {
        Guard.ThrowIf.Argument.IsNull(density);

        return density.KilogramPerCubicMeter + kilogramPerCubicMeter;
    }

    public static KilogramPerCubicMeter operator +(KilogramPerCubicMeter kilogramPerCubicMeter, Density density)
    {
        Guard.ThrowIf.Argument.IsNull(density);

        return kilogramPerCubicMeter + density.KilogramPerCubicMeter;
    }

    public static KilogramPerCubicMeter operator -(Density density, KilogramPerCubicMeter kilogramPerCubicMeter)
    {
        Guard.ThrowIf.Argument.IsNull(density);

        return density.KilogramPerCubicMeter - kilogramPerCubicMeter;
    }

    public static KilogramPerCubicMeter operator -(KilogramPerCubicMeter kilogramPerCubicMeter, Density density)
    {
        Guard.ThrowIf.Argument.IsNull(density);

        return kilogramPerCubicMeter - density.KilogramPerCubicMeter;
    }

    public static KilogramPerCubicMeter operator *(Density density, double scale)
    {
        Guard.ThrowIf.Argument.IsNull(density);

        return density.KilogramPerCubicMeter * scale;
    }

    public static KilogramPerCubicMeter operator *(double scale, Density density)
    {
        Guard.ThrowIf.Argument.IsNull(density);

        return scale * density.KilogramPerCubicMeter;
    }

    public static KilogramPerCubicMeter operator /(Density density, double scale)
    {
        Guard.ThrowIf.Argument.IsNull(density);

        // A scale that IsZero reports as zero at tolerance 1e-05 raises DivideByZeroException
        // before the division happens.
        if (scale.IsZero(1e-05)) throw new DivideByZeroException(nameof(scale));

        return density.KilogramPerCubicMeter / scale;
    }

    /// <summary>
    /// Ratio of two densities, so 1000 / 500 gives 2; both operands are positive, so CreateOrThrow
    /// receives a non-negative value.
    /// </summary>
    public static NonNegativeScalar operator /(Density left, Density right)
    {
        Guard.ThrowIf.Argument.IsNull(left);
        Guard.ThrowIf.Argument.IsNull(right);

        return ValueObjectsAccess.NonNegativeScalar.CreateOrThrow(
            left.KilogramPerCubicMeter / right.KilogramPerCubicMeter);
    }

    #endregion

    /// <inheritdoc />
    public override bool Equals(object? obj)
    {
        // Same-reference shortcut before the typed Equals comparison.
        if (ReferenceEquals(this, obj)) return true;
        return obj is Density other && Equals(other);
    }
}

public readonly struct DensityEpsilon
{
    public DensityEpsilon(KilogramPerCubicMeter kilogramPerCubicMeter)
    {
        // Zero is accepted; only a negative value throws.
        if (kilogramPerCubicMeter.LessThan(KilogramPerCubicMeter.Zero, KilogramPerCubicMeter.Zero))
            throw new ArgumentOutOfRangeException(nameof(kilogramPerCubicMeter), kilogramPerCubicMeter, null);

        Value = kilogramPerCubicMeter;
    }

    public KilogramPerCubicMeter Value { get; }
}
