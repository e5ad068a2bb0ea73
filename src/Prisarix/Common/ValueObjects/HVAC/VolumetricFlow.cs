/*
 * Represents a non-negative volumetric flow rate in cubic metres per second and links it to
 * geometry: dividing by an Area gives a Speed, and dividing by a Speed gives an Area. An internal
 * constructor validates values and throws ArgumentOutOfRangeException on negative input; TryCreate
 * and CreateOrThrow are the public entry points. Sums and NonNegativeScalar scaling keep the
 * VolumetricFlow type. Wherever the result could be negative, the operators return a raw
 * CubicMeterPerSecond instead.
 */
using JetBrains.Annotations;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Extensions;
using System;
using CubicMeterPerSecond = Prisarix.Common.InternationalSystemOfUnits.CubicMeterPerSecond;

namespace Prisarix.Common.ValueObjects.HVAC;

/// <summary>
/// Представляет значение объёмного расхода. 
/// </summary>
[PublicAPI]
public readonly partial struct VolumetricFlow : IEquatable<VolumetricFlow>
{
    public static readonly VolumetricFlow Zero = new(CubicMeterPerSecond.Zero);
    public static readonly VolumetricFlow MaxValue = new(CubicMeterPerSecond.MaxValue);
    /// <summary>
    /// MinValue and Default copy Zero, which is declared above them. Epsilon, though declared last,
    /// is read only inside division operators, by which time all static fields are set.
    /// </summary>
    public static readonly VolumetricFlow MinValue = Zero;
    public static readonly VolumetricFlow Default = Zero;
    public static readonly VolumetricFlow Epsilon = new(CubicMeterPerSecond.Epsilon);
    public readonly CubicMeterPerSecond CubicMeterPerSecond;

    internal VolumetricFlow(CubicMeterPerSecond cubicMeterPerSecond)
    {
        if (cubicMeterPerSecond.LessThan(CubicMeterPerSecond.Zero, CubicMeterPerSecond.Zero))
        {
            throw new ArgumentOutOfRangeException(nameof(cubicMeterPerSecond), cubicMeterPerSecond, null);
        }

        CubicMeterPerSecond = cubicMeterPerSecond;
    }

    /// <summary>
    /// Делает попытку создать волюметрический расход из указанного скалярного значения.
    /// </summary>
    /// <param name="cubicMeterPerSecond">Скалярное значение волюметрического расхода.</param>
    /// <param name="volumetricFlow">Волюметрический расход. Если невозможно его создать - будет равно минимальному
    /// возможному значению.</param>
    /// <returns>True - получилось создать; False - иначе.</returns>
    [MustUseReturnValue]
    public static bool TryCreate(CubicMeterPerSecond cubicMeterPerSecond, out VolumetricFlow volumetricFlow)
    {
        // Mirrors the constructor's check: a negative rate returns false and sets volumetricFlow
        // to MinValue, i.e. Zero.
        if (cubicMeterPerSecond.LessThan(CubicMeterPerSecond.Zero, CubicMeterPerSecond.Zero))
        {
            volumetricFlow = MinValue;
            return false;
        }

        volumetricFlow = new VolumetricFlow(cubicMeterPerSecond);
        return true;
    }

    /// <summary>
    /// Создаёт волюметрический расход из указанного скалярного значения. Если это невозможно - выбрасывает исключение.
    /// </summary>
    /// <param name="cubicMeterPerSecond">Скалярное значение волюметрического расхода.</param>
    /// <returns>Созданный волюметрический расход.</returns>
    [MustUseReturnValue]
    public static VolumetricFlow CreateOrThrow(CubicMeterPerSecond cubicMeterPerSecond)
    {
        return new VolumetricFlow(cubicMeterPerSecond);
    }

    /// <summary>
    /// Sums two flows, e.g. 0.2 m³/s + 0.3 m³/s = 0.5 m³/s, and the constructor re-validates the
    /// result.
    /// </summary>
    public static VolumetricFlow operator +(VolumetricFlow left, VolumetricFlow right)
    {
        return new VolumetricFlow(left.CubicMeterPerSecond + right.CubicMeterPerSecond);
    }

    /// <summary>
    /// The difference may be negative, e.g. 0.2 − 0.5 gives −0.3 m³/s, so it is returned unwrapped
    /// as CubicMeterPerSecond.
    /// </summary>
    public static CubicMeterPerSecond operator -(VolumetricFlow left, VolumetricFlow right)
    {
        return left.CubicMeterPerSecond - right.CubicMeterPerSecond;
    }

    public static CubicMeterPerSecond operator -(VolumetricFlow volumetricFlow)
    {
        return -volumetricFlow.CubicMeterPerSecond;
    }

    public static CubicMeterPerSecond operator +(VolumetricFlow volumetricFlow,
        CubicMeterPerSecond cubicMeterPerSecond)
    {
        return volumetricFlow.CubicMeterPerSecond + cubicMeterPerSecond;
    }

    public static CubicMeterPerSecond operator +(CubicMeterPerSecond cubicMeterPerSecond,
        VolumetricFlow volumetricFlow)
    {
        return cubicMeterPerSecond + volumetricFlow.CubicMeterPerSecond;
    }

    public static CubicMeterPerSecond operator -(VolumetricFlow volumetricFlow,
        CubicMeterPerSecond cubicMeterPerSecond)
    {
        return volumetricFlow.CubicMeterPerSecond - cubicMeterPerSecond;
    }

    public static CubicMeterPerSecond operator -(CubicMeterPerSecond cubicMeterPerSecond,
        VolumetricFlow volumetricFlow)
    {
        return cubicMeterPerSecond - volumetricFlow.CubicMeterPerSecond;
    }

    /// <summary>
    /// A plain double scale can be negative, so scaling by it returns CubicMeterPerSecond; the
    /// NonNegativeScalar overloads below keep the result a VolumetricFlow.
    /// </summary>
    public static CubicMeterPerSecond operator *(VolumetricFlow volumetricFlow, double scale)
    {
        return volumetricFlow.CubicMeterPerSecond * scale;
    }

    public static CubicMeterPerSecond operator *(double scale, VolumetricFlow volumetricFlow)
    {
        return scale * volumetricFlow.CubicMeterPerSecond;
    }

    public static VolumetricFlow operator *(VolumetricFlow volumetricFlow, NonNegativeScalar ratio)
    {
        return new VolumetricFlow(volumetricFlow.CubicMeterPerSecond * (double)ratio);
    }

    public static VolumetricFlow operator *(NonNegativeScalar ratio, VolumetricFlow volumetricFlow)
    {
        return new VolumetricFlow((double)ratio * volumetricFlow.CubicMeterPerSecond);
    }

    /// <summary>
    /// The double divisor is tested with IsZero(1e-05) before dividing. The result stays a raw unit
    /// value because the scale may be negative.
    /// </summary>
    public static CubicMeterPerSecond operator /(VolumetricFlow volumetricFlow, double scale)
    {
        if (scale.IsZero(1e-05))
        {
            throw new DivideByZeroException(nameof(scale));
        }

        return volumetricFlow.CubicMeterPerSecond / scale;
    }

    /// <summary>
    /// Gives the ratio of two flows as a NonNegativeScalar, e.g. 0.6 m³/s / 0.2 m³/s = 3. A divisor
    /// equal to Zero under the Epsilon comparison throws first.
    /// </summary>
    public static NonNegativeScalar operator /(VolumetricFlow left, VolumetricFlow right)
    {
        if (right.Equals(Zero, Epsilon))
        {
            throw new DivideByZeroException(nameof(right));
        }

        return ValueObjectsAccess.NonNegativeScalar.CreateOrThrow(left.CubicMeterPerSecond
                                                                  / right.CubicMeterPerSecond);
    }

    /// <summary>
    /// Mean flow speed through a cross-section: 2 m³/s through 0.5 m² gives 4 m/s. The area passes
    /// through Guard.ThrowIf.Argument.IsNull before its SquareMeter is read, and Speed's
    /// constructor wraps the quotient.
    /// </summary>
    public static Speed operator /(VolumetricFlow volumetricFlow, Area area)
    {
        Guard.ThrowIf.Argument.IsNull(area, nameof(area));
        return new Speed(volumetricFlow.CubicMeterPerSecond / area.SquareMeter);
    }

    /// <summary>
    /// Cross-section needed for a flow at a given speed: 2 m³/s at 4 m/s gives 0.5 m². A speed
    /// equal to Speed.Zero under Speed.Epsilon throws DivideByZeroException.
    /// </summary>
    public static Area operator /(VolumetricFlow volumetricFlow, Speed speed)
    {
        if (speed.Equals(Speed.Zero, Speed.Epsilon))
        {
            throw new DivideByZeroException(nameof(speed));
        }

        return new Area(volumetricFlow.CubicMeterPerSecond / speed.MeterPerSecond);
    }

    #region Equals & ToString

    /// <summary>
    /// Unboxes a VolumetricFlow and defers to the typed Equals; null or any other type gives false.
    /// </summary>
    public override bool Equals(object? obj)
    {
        if (obj is VolumetricFlow volumetricFlow)
        {
            return Equals(volumetricFlow);
        }

        return false;
    }

    #endregion Equals & ToString
}
