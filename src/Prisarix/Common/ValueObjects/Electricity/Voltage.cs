/*
 * Represents a non-negative voltage stored as a Volt and carries the remaining Ohm's-law and power
 * relations. Dividing by a Resistance gives a Current, dividing by a Current gives a Resistance,
 * and multiplying with a Current gives a Power. These operators call the internal constructors of
 * Current, Resistance and Power directly, so each result passes that type's non-negativity check.
 * Construction, the public factories and same-type arithmetic follow the same rules as the other
 * electricity value types.
 */
using JetBrains.Annotations;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Extensions;
using System;
using Volt = Prisarix.Common.InternationalSystemOfUnits.Volt;

namespace Prisarix.Common.ValueObjects.Electricity;

/// <summary>
/// Представляет значение напряжения электрического тока. 
/// </summary>
[PublicAPI]
public readonly partial struct Voltage : IEquatable<Voltage>
{
    public static readonly Voltage Zero = new(Volt.Zero);
    public static readonly Voltage Epsilon = new(Volt.Epsilon);
    public static readonly Voltage MaxValue = new(Volt.MaxValue);
    /// <summary>
    /// Zero must be initialized before these two copy it, and declaration order sets the
    /// initialization order.
    /// </summary>
    public static readonly Voltage MinValue = Zero;
    public static readonly Voltage Default = Zero;
    public readonly Volt Volt;

    internal Voltage(Volt volt)
    {
        if (volt.LessThan(Volt.Zero, Volt.Zero))
        {
            throw new ArgumentOutOfRangeException(nameof(volt), volt, null);
        }

        Volt = volt;
    }

    /// <summary>
    /// Делает попытку создать напряжение электрического тока из указанного скалярного значения.
    /// </summary>
    /// <param name="volt">Скалярное значение напряжения электрического тока.</param>
    /// <param name="voltage">Напряжение электрического тока. Если невозможно её создать - будет равна минимальному
    /// возможному значению.</param>
    /// <returns>True - получилось создать; False - иначе.</returns>
    [MustUseReturnValue]
    public static bool TryCreate(Volt volt, out Voltage voltage)
    {
        // Runs the same negative-input test as the constructor, but answers with false and
        // MinValue instead of an exception.
        if (volt.LessThan(Volt.Zero, Volt.Zero))
        {
            voltage = MinValue;
            return false;
        }

        voltage = new Voltage(volt);
        return true;
    }

    /// <summary>
    /// Создаёт напряжение электрического тока из указанного скалярного значения. Если это невозможно - выбрасывает 
    /// исключение.
    /// </summary>
    /// <param name="volt">Скалярное значение напряжения электрического тока.</param>
    /// <returns>Созданное напряжение электрического тока.</returns>
    [MustUseReturnValue]
    public static Voltage CreateOrThrow(Volt volt)
    {
        return new Voltage(volt);
    }

    public static Voltage operator +(Voltage left, Voltage right)
    {
        return new Voltage(left.Volt + right.Volt);
    }

    /// <summary>
    /// A difference between voltages may be negative, e.g. 5 V − 12 V = −7 V, so the result is a
    /// plain Volt.
    /// </summary>
    public static Volt operator -(Voltage left, Voltage right)
    {
        return left.Volt - right.Volt;
    }

    public static Volt operator -(Voltage voltage)
    {
        return -voltage.Volt;
    }

    public static Volt operator +(Voltage voltage, Volt volt)
    {
        return voltage.Volt + volt;
    }

    public static Volt operator +(Volt volt, Voltage voltage)
    {
        return volt + voltage.Volt;
    }

    public static Volt operator -(Voltage voltage, Volt volt)
    {
        return voltage.Volt - volt;
    }

    public static Volt operator -(Volt volt, Voltage voltage)
    {
        return volt - voltage.Volt;
    }

    public static Volt operator *(Voltage voltage, double scale)
    {
        return voltage.Volt * scale;
    }

    public static Volt operator *(double scale, Voltage voltage)
    {
        return scale * voltage.Volt;
    }

    /// <summary>
    /// With a NonNegativeScalar the product stays a Voltage, e.g. 12 V × 0.5 gives 6 V, which the
    /// constructor checks again.
    /// </summary>
    public static Voltage operator *(Voltage voltage, NonNegativeScalar ratio)
    {
        return new Voltage(voltage.Volt * (double)ratio);
    }

    public static Voltage operator *(NonNegativeScalar ratio, Voltage voltage)
    {
        return new Voltage((double)ratio * voltage.Volt);
    }

    public static Volt operator /(Voltage voltage, double scale)
    {
        if (scale.IsZero(1e-05))
        {
            throw new DivideByZeroException(nameof(scale));
        }

        return voltage.Volt / scale;
    }

    /// <summary>
    /// Returns the dimensionless ratio of two voltages, e.g. 12 V / 4 V = 3, created through
    /// ValueObjectsAccess.NonNegativeScalar.CreateOrThrow.
    /// </summary>
    public static NonNegativeScalar operator /(Voltage left, Voltage right)
    {
        if (right.Equals(Zero, Epsilon))
        {
            throw new DivideByZeroException(nameof(right));
        }

        return ValueObjectsAccess.NonNegativeScalar.CreateOrThrow(left.Volt / right.Volt);
    }

    /// <summary>
    /// I = V / R: 12 V across 4 Ω gives 3 A. A resistance equal to Resistance.Zero under the
    /// Epsilon comparison throws DivideByZeroException before any division.
    /// </summary>
    public static Current operator /(Voltage voltage, Resistance resistance)
    {
        if (resistance.Equals(Resistance.Zero, Resistance.Epsilon))
        {
            throw new DivideByZeroException(nameof(resistance));
        }

        return new Current(voltage.Volt / resistance.Ohm);
    }

    /// <summary>
    /// R = V / I: 12 V at 3 A gives 4 Ω. The current is first checked against Current.Zero with
    /// Current.Epsilon.
    /// </summary>
    public static Resistance operator /(Voltage voltage, Current current)
    {
        if (current.Equals(Current.Zero, Current.Epsilon))
        {
            throw new DivideByZeroException(nameof(current));
        }

        return new Resistance(voltage.Volt / current.Ampere);
    }

    /// <summary>
    /// P = V × I: 230 V at 2 A gives 460 W, wrapped as Power. The mirrored overload lets Current
    /// come first.
    /// </summary>
    public static Power operator *(Voltage voltage, Current current)
    {
        return new Power(voltage.Volt * current.Ampere);
    }

    public static Power operator *(Current current, Voltage voltage)
    {
        return new Power(current.Ampere * voltage.Volt);
    }

    #region Equals & ToString

    /// <summary>
    /// Anything that is not a boxed Voltage, including null, is unequal.
    /// </summary>
    public override bool Equals(object? obj)
    {
        if (obj is Voltage voltage)
        {
            return Equals(voltage);
        }

        return false;
    }
    #endregion Equals & ToString
}
