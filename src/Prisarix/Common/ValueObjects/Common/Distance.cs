/*
 * Models a non-negative distance as an immutable struct over a Meter value, checked by the
 * internal constructor that each Distance-returning operator calls. Operators whose result cannot
 * go negative (adding two distances, scaling by a NonNegativeScalar, dividing an area) return
 * Distance. Those that may go negative (subtraction, negation, scaling by a double) return a bare
 * Meter instead. Divisions first compare the divisor with an epsilon-sized zero and throw
 * DivideByZeroException.
 */
using System;
using JetBrains.Annotations;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Extensions;
using ArgumentOutOfRangeException = System.ArgumentOutOfRangeException;

namespace Prisarix.Common.ValueObjects.Common;

[PublicAPI]
public readonly partial struct Distance : IEquatable<Distance>
{
	public readonly Meter Meter;
	/// <summary>
	/// MinValue and Default both alias Zero, the lowest value the constructor accepts.
	/// </summary>
	public static readonly Distance Zero = new(Meter.Zero);
	public static readonly Distance MaxValue = new(Meter.MaxValue);
	public static readonly Distance MinValue = Zero;
	public static readonly Distance Default = Zero;
	public static readonly Distance Epsilon = new Distance(Meter.Epsilon);

	/// <summary>
	/// Throws ArgumentOutOfRangeException for any meter on which LessThanZero holds; being
	/// internal, outside callers go through TryCreate or CreateOrThrow.
	/// </summary>
	internal Distance(in Meter meter)
	{
		if (meter.LessThanZero())
		{
			ThrowOutOfRange(meter, nameof(meter));
		}
		
		Meter = meter;
	}

	private static void ThrowOutOfRange(Meter value, string name)
	{
		throw new ArgumentOutOfRangeException(name, value, null);
	}
	
	/// <summary>
	/// On a negative meter (compared with zero tolerance) this returns false and sets distance to
	/// MinValue, i.e. Zero, so callers must check the result before using the out value.
	/// </summary>
	[MustUseReturnValue]
	public static bool TryCreate(Meter meter, out Distance distance)
	{
		if (meter.LessThan(Meter.Zero, Meter.Zero))
		{
			distance = MinValue;
			return false;
		}

		distance = new Distance(in meter);
		
		return true;
	}
	
	/// <summary>
	/// Throwing counterpart of TryCreate: a negative meter raises ArgumentOutOfRangeException from
	/// the constructor.
	/// </summary>
	[MustUseReturnValue]
	public static Distance CreateOrThrow(Meter meter)
	{
		return new Distance(in meter);
	}

	public static Distance operator +(Distance left, Distance right)
	{
		var meter = left.Meter + right.Meter;
		return new Distance(in meter);
	}

	/// <summary>
	/// Returns Meter rather than Distance because 3 m − 5 m gives −2 m, which a Distance cannot
	/// hold.
	/// </summary>
	public static Meter operator -(Distance left, Distance right)
	{
		return left.Meter - right.Meter;
	}

	public static Meter operator -(Distance distance)
	{
		return -distance.Meter;
	}

	public static Meter operator +(Distance distance, Meter meter)
	{
		return distance.Meter + meter;
	}

	public static Meter operator +(Meter meter, Distance distance)
	{
		return meter + distance.Meter;
	}

	public static Meter operator -(Distance distance, Meter meter)
	{
		return distance.Meter - meter;
	}

	public static Meter operator -(Meter meter, Distance distance)
	{
		return meter - distance.Meter;
	}

	/// <summary>
	/// The product is a SquareMeter, not an Area.
	/// </summary>
	public static SquareMeter operator *(Distance left, Distance right)
	{
		return left.Meter * right.Meter;
	}

	/// <summary>
	/// Throws when the divisor lies within Epsilon of Zero; otherwise 12 m² / 4 m gives a Distance
	/// of 3 m.
	/// </summary>
	public static Distance operator /(Area left, Distance right)
	{
		if (right.Equals(Zero, Epsilon))
		{
			throw new DivideByZeroException(nameof(right));
		}
		
		var meter = left.SquareMeter / right.Meter;
		return new Distance(in meter);
	}

	/// <summary>
	/// The zero test uses Time's own epsilon; 100 m over 20 s gives a Speed of 5 m/s.
	/// </summary>
	public static Speed operator /(Distance distance, Time time)
	{
		if (time.Equals(Time.Zero, Time.Epsilon))
		{
			throw new DivideByZeroException(nameof(time));
		}
		
		var meterPerSecond = distance.Meter / time.Second;
		return new Speed(meterPerSecond);
	}

	/// <summary>
	/// Inverse of the operator above: 100 m at 5 m/s gives 20 s, while a speed near zero throws.
	/// </summary>
	public static Time operator /(Distance distance, Speed speed)
	{
		if (speed.Equals(Speed.Zero, Speed.Epsilon))
		{
			throw new DivideByZeroException(nameof(speed));
		}
		
		var second = distance.Meter / speed.MeterPerSecond;
		return new Time(second);
	}

	/// <summary>
	/// A double scale may be negative, so the result stays a bare Meter; the NonNegativeScalar
	/// overloads below can return Distance.
	/// </summary>
	public static Meter operator *(Distance distance, double scale)
	{
		return distance.Meter * scale;
	}

	public static Meter operator *(double scale, Distance distance)
	{
		return scale * distance.Meter;
	}

	public static Distance operator *(Distance distance, NonNegativeScalar ratio)
	{
		var meter = distance.Meter * (double)ratio;
		return new Distance(in meter);
	}

	public static Distance operator *(NonNegativeScalar ratio, Distance distance)
	{
		var meter = (double)ratio * distance.Meter;
		return new Distance(in meter);
	}

	/// <summary>
	/// Rejects any scale that IsZero treats as zero under a 1e-5 tolerance before dividing.
	/// </summary>
	public static Meter operator /(Distance distance, double scale)
	{
		if (scale.IsZero(1e-5))
		{
			throw new DivideByZeroException(nameof(scale));
		}
		
		return distance.Meter / scale;
	}

	/// <summary>
	/// The divisor check runs first; 6 m / 2 m then gives a scalar of 3.
	/// </summary>
	public static NonNegativeScalar operator /(Distance left, Distance right)
	{
		if (right.Equals(Zero, Epsilon))
		{
			throw new DivideByZeroException(nameof(right));
		}
		
		return ValueObjectsAccess.NonNegativeScalar.CreateOrThrow(left.Meter / right.Meter);
	}

	/// <summary>
	/// Anything that is not a Distance is unequal; a boxed Distance defers to the typed Equals
	/// overload.
	/// </summary>
	public override bool Equals(object? obj)
	{
		if (obj is Distance distance)
		{
			return Equals(distance);
		}

		return false;
	}
}
