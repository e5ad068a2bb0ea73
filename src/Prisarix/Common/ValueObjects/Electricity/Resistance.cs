/*
 * Holds a non-negative Ohm value and connects resistance to other quantities. Dividing by a
 * Distance gives a WireResistivity, dividing by a WireResistivity gives a Distance, and
 * multiplying with a Current gives a Voltage. Each of these divisions first rejects a divisor
 * equal to its type's Zero under an Epsilon comparison, then divides the underlying units and
 * wraps the quotient through the target type's constructor. Validation, factories and same-type
 * arithmetic follow the pattern shared with Current, Power and Voltage.
 */
using JetBrains.Annotations;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Extensions;
using System;
using Ohm = Prisarix.Common.InternationalSystemOfUnits.Ohm;

namespace Prisarix.Common.ValueObjects.Electricity;

/// <summary>
/// Представляет значение электрического сопротивления. 
/// </summary>
[PublicAPI]
public readonly partial struct Resistance : IEquatable<Resistance>
{
    public static readonly Resistance Zero = new(Ohm.Zero);
    public static readonly Resistance Epsilon = new(Ohm.Epsilon);
    public static readonly Resistance MaxValue = new(Ohm.MaxValue);
    public static readonly Resistance MinValue = Zero;
    public static readonly Resistance Default = Zero;
    public readonly Ohm Ohm;

    /// <summary>
    /// Internal, so that Voltage's division by Current can build a Resistance directly; external
    /// code uses TryCreate or CreateOrThrow.
    /// </summary>
    internal Resistance(Ohm ohm)
    {
        if (ohm.LessThan(Ohm.Zero, Ohm.Zero))
        {
            throw new ArgumentOutOfRangeException(nameof(ohm), ohm, null);
        }

        Ohm = ohm;
    }

    /// <summary>
    /// Делает попытку создать электрическое сопротивление из указанного скалярного значения.
    /// </summary>
    /// <param name="ohm">Скалярное значение электрического сопротивления.</param>
    /// <param name="resistance">Электрическое сопротивление. Если невозможно его создать - будет равно
    /// минимальному возможному значению.</param>
    /// <returns>True - получилось создать; False - иначе.</returns>
    [MustUseReturnValue]
    public static bool TryCreate(Ohm ohm, out Resistance resistance)
    {
        // On failure, resistance is left at MinValue, which is Zero.
        if (ohm.LessThan(Ohm.Zero, Ohm.Zero))
        {
            resistance = MinValue;
            return false;
        }

        resistance = new Resistance(ohm);
        return true;
    }

    /// <summary>
    /// Создаёт электрическое сопротивление из указанного скалярного значения. Если это невозможно -
    /// выбрасывает исключение.
    /// </summary>
    /// <param name="ohm">Скалярное значение электрического сопротивления.</param>
    /// <returns>Созданное электрическое сопротивление.</returns>
    [MustUseReturnValue]
    public static Resistance CreateOrThrow(Ohm ohm)
    {
        return new Resistance(ohm);
    }

    public static Resistance operator +(Resistance left, Resistance right)
    {
        return new Resistance(left.Ohm + right.Ohm);
    }

    /// <summary>
    /// Subtraction may go below zero, e.g. 3 Ω − 8 Ω = −5 Ω, so it returns a raw Ohm and skips the
    /// constructor.
    /// </summary>
    public static Ohm operator -(Resistance left, Resistance right)
    {
        return left.Ohm - right.Ohm;
    }

    public static Ohm operator -(Resistance resistance)
    {
        return -resistance.Ohm;
    }

    public static Ohm operator +(Resistance resistance, Ohm ohm)
    {
        return resistance.Ohm + ohm;
    }

    public static Ohm operator +(Ohm ohm, Resistance resistance)
    {
        return ohm + resistance.Ohm;
    }

    public static Ohm operator -(Resistance resistance, Ohm ohm)
    {
        return resistance.Ohm - ohm;
    }

    public static Ohm operator -(Ohm ohm, Resistance resistance)
    {
        return ohm - resistance.Ohm;
    }

    public static Ohm operator *(Resistance resistance, double scale)
    {
        return resistance.Ohm * scale;
    }

    public static Ohm operator *(double scale, Resistance resistance)
    {
        return scale * resistance.Ohm;
    }

    /// <summary>
    /// Scaling by a NonNegativeScalar keeps the result a Resistance and reruns the constructor's
    /// check on the product.
    /// </summary>
    public static Resistance operator *(Resistance resistance, NonNegativeScalar ratio)
    {
        return new Resistance(resistance.Ohm * (double)ratio);
    }

    public static Resistance operator *(NonNegativeScalar ratio, Resistance resistance)
    {
        return new Resistance((double)ratio * resistance.Ohm);
    }

    public static Ohm operator /(Resistance resistance, double scale)
    {
        if (scale.IsZero(1e-05))
        {
            throw new DivideByZeroException(nameof(scale));
        }

        return resistance.Ohm / scale;
    }

    public static NonNegativeScalar operator /(Resistance left, Resistance right)
    {
        if (right.Equals(Zero, Epsilon))
        {
            throw new DivideByZeroException(nameof(right));
        }

        return ValueObjectsAccess.NonNegativeScalar.CreateOrThrow(left.Ohm / right.Ohm);
    }

    /// <summary>
    /// Gives resistance per unit length: e.g. 10 Ω over 5 m gives a WireResistivity of 2 Ω/m, taken
    /// from Ohm divided by the distance's Meter.
    /// </summary>
    public static WireResistivity operator /(Resistance resistance, Distance distance)
    {
        if (distance.Equals(Distance.Zero, Distance.Epsilon))
        {
            throw new DivideByZeroException(nameof(distance));
        }

        return new WireResistivity(resistance.Ohm / distance.Meter);
    }

    /// <summary>
    /// The inverse of the previous operator, giving the wire length that has this resistance: e.g.
    /// 10 Ω at 2 Ω/m gives 5 m.
    /// </summary>
    public static Distance operator /(Resistance resistance, WireResistivity wireResistivity)
    {
        if (wireResistivity.Equals(Electricity.WireResistivity.Zero, Electricity.WireResistivity.Epsilon))
        {
            throw new DivideByZeroException(nameof(wireResistivity));
        }

        Meter meter = resistance.Ohm / wireResistivity.OhmPerMeter;
        return new Distance(meter);
    }

    /// <summary>
    /// Ohm's law, V = I × R: 2 A through 3 Ω gives 6 V. Both orderings are declared, so either
    /// operand may come first.
    /// </summary>
    public static Voltage operator *(Current current, Resistance resistance)
    {
        return new Voltage(current.Ampere * resistance.Ohm);
    }

    public static Voltage operator *(Resistance resistance, Current current)
    {
        return new Voltage(resistance.Ohm * current.Ampere);
    }

    #region Equals & ToString

    /// <summary>
    /// Only a boxed Resistance can compare equal, and the comparison itself is the
    /// IEquatable&lt;Resistance&gt; overload.
    /// </summary>
    public override bool Equals(object? obj)
    {
        if (obj is Resistance resistance)
        {
            return Equals(resistance);
        }

        return false;
    }
    #endregion Equals & ToString
}
