/*
 * Wraps an Ampere quantity in a value type whose constructor rejects negative values, so every
 * instance built through it holds a non-negative current. Public callers go through TryCreate or
 * CreateOrThrow, while other types in the assembly, such as Voltage and Resistance, call the
 * internal constructor directly. Operators whose result cannot turn negative, such as the sum of
 * two currents or scaling by a NonNegativeScalar, are re-wrapped through the constructor.
 * Operators that can yield a negative value, such as differences, negation and plain double
 * scaling, return a bare Ampere instead.
 */
using JetBrains.Annotations;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Extensions;
using System;
using Ampere = Prisarix.Common.InternationalSystemOfUnits.Ampere;

namespace Prisarix.Common.ValueObjects.Electricity;

/// <summary>
/// Представляет значение силы электрического тока. 
/// </summary>
[PublicAPI]
public readonly partial struct Current : IEquatable<Current>
{
    public static readonly Current Zero = new(Ampere.Zero);
    public static readonly Current Epsilon = new(Ampere.Epsilon);
    public static readonly Current MaxValue = new(Ampere.MaxValue);
    /// <summary>
    /// MinValue and Default copy Zero, so they must stay below it, because static initializers in
    /// this file run in declaration order.
    /// </summary>
    public static readonly Current MinValue = Zero;
    public static readonly Current Default = Zero;
    /// <summary>
    /// Non-negative for any value built by the constructor; a default(Current) does not go through
    /// it.
    /// </summary>
    public readonly Ampere Ampere;

    internal Current(Ampere ampere)
    {
        // Zero is passed as the second argument of LessThan, the same comparison TryCreate
        // repeats, so both entry points reject the same inputs.
        if (ampere.LessThan(Ampere.Zero, Ampere.Zero))
        {
            throw new ArgumentOutOfRangeException(nameof(ampere), ampere, null);
        }

        Ampere = ampere;
    }

    /// <summary>
    /// Делает попытку создать силу электрического тока из указанного скалярного значения.
    /// </summary>
    /// <param name="ampere">Скалярное значение силы электрического тока.</param>
    /// <param name="current">Сила электрического тока. Если невозможно её создать - будет равна минимальному
    /// возможному значению.</param>
    /// <returns>True - получилось создать; False - иначе.</returns>
    [MustUseReturnValue]
    public static bool TryCreate(Ampere ampere, out Current current)
    {
        // Repeats the constructor's test so that a negative input returns false with MinValue,
        // which is Zero, instead of throwing.
        if (ampere.LessThan(Ampere.Zero, Ampere.Zero))
        {
            current = MinValue;
            return false;
        }

        current = new Current(ampere);
        return true;
    }

    /// <summary>
    /// Создаёт силу электрического тока из указанного скалярного значения. Если это невозможно - выбрасывает исключение.
    /// </summary>
    /// <param name="ampere">Скалярное значение силы электрического тока.</param>
    /// <returns>Созданная сила электрического тока.</returns>
    [MustUseReturnValue]
    public static Current CreateOrThrow(Ampere ampere)
    {
        return new Current(ampere);
    }

    public static Current operator +(Current left, Current right)
    {
        return new Current(left.Ampere + right.Ampere);
    }

    /// <summary>
    /// The difference is returned as a raw Ampere because it may be negative, e.g. 2 A minus 5 A
    /// gives -3 A, which the constructor would reject.
    /// </summary>
    public static Ampere operator -(Current left, Current right)
    {
        return left.Ampere - right.Ampere;
    }

    public static Ampere operator -(Current current)
    {
        return -current.Ampere;
    }

    public static Ampere operator +(Current current, Ampere ampere)
    {
        return current.Ampere + ampere;
    }

    public static Ampere operator +(Ampere ampere, Current current)
    {
        return ampere + current.Ampere;
    }

    public static Ampere operator -(Current current, Ampere ampere)
    {
        return current.Ampere - ampere;
    }

    public static Ampere operator -(Ampere ampere, Current current)
    {
        return ampere - current.Ampere;
    }

    public static Ampere operator *(Current current, double scale)
    {
        return current.Ampere * scale;
    }

    public static Ampere operator *(double scale, Current current)
    {
        return scale * current.Ampere;
    }

    /// <summary>
    /// The NonNegativeScalar is cast to double and the product passes back through the constructor,
    /// so the non-negativity check still runs on the result.
    /// </summary>
    public static Current operator *(Current current, NonNegativeScalar ratio)
    {
        return new Current(current.Ampere * (double)ratio);
    }

    public static Current operator *(NonNegativeScalar ratio, Current current)
    {
        return new Current((double)ratio * current.Ampere);
    }

    public static Ampere operator /(Current current, double scale)
    {
        if (scale.IsZero(1e-05))
        {
            throw new DivideByZeroException(nameof(scale));
        }

        return current.Ampere / scale;
    }

    /// <summary>
    /// Uses the two-argument Equals with Epsilon, not exact equality, to detect a zero divisor;
    /// otherwise the ratio, e.g. 6 A / 2 A = 3, is created through
    /// ValueObjectsAccess.NonNegativeScalar.CreateOrThrow.
    /// </summary>
    public static NonNegativeScalar operator /(Current left, Current right)
    {
        if (right.Equals(Zero, Epsilon))
        {
            throw new DivideByZeroException(nameof(right));
        }

        return ValueObjectsAccess.NonNegativeScalar.CreateOrThrow(left.Ampere / right.Ampere);
    }

    #region Equals & ToString

    /// <summary>
    /// A boxed Current is unboxed and compared with the IEquatable&lt;Current&gt; overload; null or
    /// any other type gives false.
    /// </summary>
    public override bool Equals(object? obj)
    {
        if (obj is Current current)
        {
            return Equals(current);
        }

        return false;
    }

    #endregion Equals & ToString
}
