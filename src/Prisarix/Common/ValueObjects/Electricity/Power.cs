/*
 * Models electrical power as a non-negative Watt value, shaped like the other electricity value
 * types. An internal constructor throws ArgumentOutOfRangeException on negative input, and
 * TryCreate and CreateOrThrow are the public factories. Arithmetic keeps the Power type only when
 * the result cannot turn negative. Products of Voltage and Current become Power through operators
 * declared on Voltage, which call the internal constructor directly.
 */
using JetBrains.Annotations;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Extensions;
using System;
using Watt = Prisarix.Common.InternationalSystemOfUnits.Watt;

namespace Prisarix.Common.ValueObjects.Electricity;

/// <summary>
/// Представляет значение мощности электрического тока. 
/// </summary>
[PublicAPI]
public readonly partial struct Power : IEquatable<Power>
{
    public static readonly Power Zero = new(Watt.Zero);
    public static readonly Power Epsilon = new(Watt.Epsilon);
    public static readonly Power MaxValue = new(Watt.MaxValue);
    /// <summary>
    /// These alias Zero; declared above Zero they would copy a not-yet-assigned value, since
    /// initializers run top to bottom.
    /// </summary>
    public static readonly Power MinValue = Zero;
    public static readonly Power Default = Zero;
    public readonly Watt Watt;

    internal Power(Watt watt)
    {
        if (watt.LessThan(Watt.Zero, Watt.Zero))
        {
            throw new ArgumentOutOfRangeException(nameof(watt), watt, null);
        }

        Watt = watt;
    }

    /// <summary>
    /// Делает попытку создать мощность электрического тока из указанного скалярного значения.
    /// </summary>
    /// <param name="watt">Скалярное значение мощности электрического тока.</param>
    /// <param name="power">Мощность электрического тока. Если невозможно её создать - будет равна минимальному
    /// возможному значению.</param>
    /// <returns>True - получилось создать; False - иначе.</returns>
    [MustUseReturnValue]
    public static bool TryCreate(Watt watt, out Power power)
    {
        // Negative input is reported through the return value, leaving power set to MinValue, i.e.
        // Zero.
        if (watt.LessThan(Watt.Zero, Watt.Zero))
        {
            power = MinValue;
            return false;
        }

        power = new Power(watt);
        return true;
    }

    /// <summary>
    /// Создаёт мощность электрического тока из указанного скалярного значения. Если это невозможно - выбрасывает
    /// исключение.
    /// </summary>
    /// <param name="watt">Скалярное значение мощности электрического тока.</param>
    /// <returns>Созданная мощность электрического тока.</returns>
    [MustUseReturnValue]
    public static Power CreateOrThrow(Watt watt)
    {
        // Adds no check of its own, so for a negative watt the caller sees the constructor's
        // ArgumentOutOfRangeException.
        return new Power(watt);
    }

    /// <summary>
    /// Two non-negative powers are summed and re-validated by the constructor, e.g. 100 W + 40 W
    /// gives a Power of 140 W.
    /// </summary>
    public static Power operator +(Power left, Power right)
    {
        return new Power(left.Watt + right.Watt);
    }

    public static Watt operator -(Power left, Power right)
    {
        return left.Watt - right.Watt;
    }

    /// <summary>
    /// Negation yields a raw Watt, since any positive power becomes negative and could not be held
    /// in a Power.
    /// </summary>
    public static Watt operator -(Power power)
    {
        return -power.Watt;
    }

    public static Watt operator +(Power power, Watt watt)
    {
        return power.Watt + watt;
    }

    public static Watt operator +(Watt watt, Power power)
    {
        return watt + power.Watt;
    }

    public static Watt operator -(Power power, Watt watt)
    {
        return power.Watt - watt;
    }

    public static Watt operator -(Watt watt, Power power)
    {
        return watt - power.Watt;
    }

    /// <summary>
    /// Multiplying by an arbitrary double returns Watt rather than Power, because a negative scale
    /// would produce a negative value.
    /// </summary>
    public static Watt operator *(Power power, double scale)
    {
        return power.Watt * scale;
    }

    public static Watt operator *(double scale, Power power)
    {
        return scale * power.Watt;
    }

    public static Power operator *(Power power, NonNegativeScalar ratio)
    {
        return new Power(power.Watt * (double)ratio);
    }

    public static Power operator *(NonNegativeScalar ratio, Power power)
    {
        return new Power((double)ratio * power.Watt);
    }

    public static Watt operator /(Power power, double scale)
    {
        if (scale.IsZero(1e-05))
        {
            throw new DivideByZeroException(nameof(scale));
        }

        return power.Watt / scale;
    }

    /// <summary>
    /// Dividing two powers returns a dimensionless NonNegativeScalar, e.g. 300 W / 150 W = 2. A
    /// divisor that matches Zero under the Epsilon comparison throws DivideByZeroException first.
    /// </summary>
    public static NonNegativeScalar operator /(Power left, Power right)
    {
        if (right.Equals(Zero, Epsilon))
        {
            throw new DivideByZeroException(nameof(right));
        }

        return ValueObjectsAccess.NonNegativeScalar.CreateOrThrow(left.Watt / right.Watt);
    }

    #region Equals & ToString

    public override bool Equals(object? obj)
    {
        if (obj is Power power)
        {
            return Equals(power);
        }

        return false;
    }
    #endregion Equals & ToString
}
