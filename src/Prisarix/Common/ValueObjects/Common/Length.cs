/*
 * Models a strictly positive length as an immutable class over a Meter value, with a floor of
 * twice Meter.Epsilon that the internal constructor enforces. Operators whose result has to stay
 * positive return Length and rerun that check. Those whose result may be zero or negative return a
 * bare Meter. Null guards run on reference arguments before their Meter is read, a Length converts
 * implicitly to Distance, and LengthEpsilon carries the tolerance for LessThan.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Extensions;

namespace Prisarix.Common.ValueObjects.Common;

[PublicAPI]
public sealed partial class Length : IEquatable<Length>
{
	public readonly Meter Meter;
	public static readonly LengthEpsilon Epsilon = new(Meter.Epsilon);
	public static readonly Length MaxValue = new(Meter.MaxValue);
	/// <summary>
	/// Floor that keeps zero out. Static initializers run in textual order, so this must stay
	/// declared before MinValue and Default, which reach it through the constructor.
	/// </summary>
	private static readonly Meter MinMeterValue = Meter.Epsilon * 2;
	public static readonly Length MinValue = new(MinMeterValue);
	/// <summary>
	/// The default is one meter, since zero is not a valid Length.
	/// </summary>
	public static readonly Length Default = new(ValueObjectsAccess.Meter.FromMeter(1));

	internal Length(Meter meter)
	{
		if (meter.LessThan(MinMeterValue, Meter.Zero))
		{
			throw new ArgumentOutOfRangeException(nameof(meter), meter, null);
		}

		Meter = meter;
	}
	
	/// <summary>
	/// Below MinMeterValue this returns false with a null length, which MaybeNullWhen(false) tells
	/// the compiler about.
	/// </summary>
	[MustUseReturnValue]
	public static bool TryCreate(Meter meter, [MaybeNullWhen(false)] out Length length)
	{
		if (meter.LessThan(MinMeterValue, Meter.Zero))
		{
			length = null;
			return false;
		}

		length = new Length(meter);
		return true;
	}
	
	[MustUseReturnValue]
	public static Length CreateOrThrow(Meter meter)
	{
		return new Length(meter);
	}

	public static Length operator +(Length left, Length right)
	{
		Guard.ThrowIf.Argument.IsNull(left);
		Guard.ThrowIf.Argument.IsNull(right);

		return new Length(left.Meter + right.Meter);
	}

	/// <summary>
	/// Returns Meter because the difference can be zero or negative, e.g. 2 m − 5 m = −3 m.
	/// </summary>
	public static Meter operator -(Length left, Length right)
	{
		Guard.ThrowIf.Argument.IsNull(left);
		Guard.ThrowIf.Argument.IsNull(right);

		return left.Meter - right.Meter;
	}

	/// <summary>
	/// Adding a Distance, whose constructor rejects negatives, cannot shrink the left operand; the
	/// constructor still checks the sum.
	/// </summary>
	public static Length operator +(Length left, Distance right)
	{
		return new Length(left.Meter + right.Meter);
	}

	public static Length operator +(Distance left, Length right)
	{
		return new Length(left.Meter + right.Meter);
	}

	public static Meter operator -(Length length)
	{
		Guard.ThrowIf.Argument.IsNull(length);

		return -length.Meter;
	}

	public static Meter operator +(Length length, Meter meter)
	{
		Guard.ThrowIf.Argument.IsNull(length);

		return length.Meter + meter;
	}

	public static Meter operator +(Meter meter, Length length)
	{
		Guard.ThrowIf.Argument.IsNull(length);

		return meter + length.Meter;
	}

	public static Meter operator -(Length length, Meter meter)
	{
		Guard.ThrowIf.Argument.IsNull(length);

		return length.Meter - meter;
	}

	public static Meter operator -(Meter meter, Length length)
	{
		Guard.ThrowIf.Argument.IsNull(length);

		return meter - length.Meter;
	}

	public static Meter operator -(Length length, Distance distance)
	{
		Guard.ThrowIf.Argument.IsNull(length);

		return length.Meter - distance.Meter;
	}

	public static Meter operator -(Distance distance, Length length)
	{
		Guard.ThrowIf.Argument.IsNull(length);

		return distance.Meter - length.Meter;
	}

	public static Meter operator *(Length length, double scale)
	{
		Guard.ThrowIf.Argument.IsNull(length);

		return length.Meter * scale;
	}

	public static Meter operator *(double scale, Length length)
	{
		Guard.ThrowIf.Argument.IsNull(length);

		return scale * length.Meter;
	}

	/// <summary>
	/// Length times Length yields an Area, e.g. 2 m × 3 m = 6 m².
	/// </summary>
	public static Area operator *(Length left, Length right)
	{
		Guard.ThrowIf.Argument.IsNull(left);
		Guard.ThrowIf.Argument.IsNull(right);

		return new Area(left.Meter * right.Meter);
	}

	/// <summary>
	/// Needs no zero check because a valid divisor is at least MinMeterValue. The quotient must
	/// still reach that floor, so a tiny area over a long length throws
	/// ArgumentOutOfRangeException.
	/// </summary>
	public static Length operator /(Area left, Length right)
	{
		Guard.ThrowIf.Argument.IsNull(left);
		Guard.ThrowIf.Argument.IsNull(right);

		return new Length(left.SquareMeter / right.Meter);
	}

	/// <summary>
	/// Uses the same 1e-5 zero test as Distance and returns Meter because the scale may be
	/// negative.
	/// </summary>
	public static Meter operator /(Length length, double scale)
	{
		Guard.ThrowIf.Argument.IsNull(length);

		if (scale.IsZero(1e-5))
		{
			throw new DivideByZeroException(nameof(scale));
		}
		
		return length.Meter / scale;
	}

	/// <summary>
	/// The divisor is a valid Length and so above zero; 6 m / 2 m gives a scalar of 3.
	/// </summary>
	public static NonNegativeScalar operator /(Length left, Length right)
	{
		Guard.ThrowIf.Argument.IsNull(left);
		Guard.ThrowIf.Argument.IsNull(right);

		return ValueObjectsAccess.NonNegativeScalar.CreateOrThrow(left.Meter / right.Meter);
	}

	/// <summary>
	/// Compares with the tolerance the LengthEpsilon carries, e.g. Length.Epsilon.
	/// </summary>
	[Pure]
	public bool LessThan(Length other, LengthEpsilon epsilon)
	{
		Guard.ThrowIf.Argument.IsNull(other);
		return Meter.LessThan(other.Meter, epsilon.Value);
	}

	/// <summary>
	/// Builds the Distance from the same Meter; a valid Length lies above the zero floor that
	/// Distance checks.
	/// </summary>
	public static implicit operator Distance(Length length)
	{
		Guard.ThrowIf.Argument.IsNull(length);

		return new Distance(length.Meter);
	}
	/// <summary>
	/// Returns true at once for the same reference, then defers to the typed Equals for any other
	/// Length.
	/// </summary>
	public override bool Equals(object? obj)
	{
		if (ReferenceEquals(this, obj))
		{
			return true;
		}

		return obj is Length length &&
		       Equals(length);
	}
}
