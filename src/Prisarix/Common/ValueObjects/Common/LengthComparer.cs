/*
 * Equality comparer that treats two lengths as equal when their values in meters match after
 * truncation to a fixed number of decimals, five by default. Equals and GetHashCode share that
 * truncation, so equal lengths hash alike.
 */
using System;
using System.Collections.Generic;
using Prisarix.Common.InternationalSystemOfUnits.Access;

namespace Prisarix.Common.ValueObjects.Common;

public sealed class LengthComparer : IEqualityComparer<Length>
{
	private readonly int _decimals;
	
	public LengthComparer()
		: this(5)
	{	}
	
	public LengthComparer(int decimals)
	{
		_decimals = decimals;
	}
	
	public bool Equals(Length? left, Length? right)
	{
		if (ReferenceEquals(left, right))
		{
			return true;
		}

		if (left is null)
		{
			return false;
		}

		if (right is null)
		{
			return false;
		}
		
		var leftRoundedValueInMeter = Rounded(left);
		var rightRoundedValueInMeter = Rounded(right);

		return leftRoundedValueInMeter.Equals(rightRoundedValueInMeter);
	}

	public int GetHashCode(Length obj)
	{
		return Rounded(obj).GetHashCode();
	}
	
	/// <summary>
	/// Truncates rather than rounds: with 5 decimals, 1.234569 m → 123456.9 → 123456 → 1.23456, so
	/// it equals 1.234561 m but not 1.234570 m.
	/// </summary>
	private double Rounded(Length obj)
	{
		var valueInMeter = ValueObjectsAccess.Meter.ValueInMeter(obj.Meter);
		
		return Math.Truncate(valueInMeter * Math.Pow(10, _decimals)) / Math.Pow(10, _decimals);
	}
}
