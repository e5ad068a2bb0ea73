/*
 * Equality comparer for LinearWeight that compares values in kg/m after truncating them to a set
 * number of decimals, five unless given. GetHashCode uses the same truncated value, which keeps
 * hashes consistent with Equals.
 */
using System;
using System.Collections.Generic;
using Prisarix.Common.InternationalSystemOfUnits.Access;

namespace Prisarix.Common.ValueObjects.Common;

public sealed class LinearWeightComparer : IEqualityComparer<LinearWeight>
{
	private readonly int _decimals;
	
	public LinearWeightComparer()
		: this(5)
	{	}
	
	public LinearWeightComparer(int decimals)
	{
		_decimals = decimals;
	}
	
	public bool Equals(LinearWeight? left, LinearWeight? right)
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

	public int GetHashCode(LinearWeight obj)
	{
		return Rounded(obj).GetHashCode();
	}
	
	/// <summary>
	/// The value read is in kg/m; with 5 decimals, 2.5000049 → 250000.49 → 250000 → 2.5, so it
	/// equals 2.5 kg/m.
	/// </summary>
	private double Rounded(LinearWeight obj)
	{
		var valueInMeter = ValueObjectsAccess.KilogramPerMeter.ValueInKilogramPerMeter(obj.KilogramPerMeter);
		
		return Math.Truncate(valueInMeter * Math.Pow(10, _decimals)) / Math.Pow(10, _decimals);
	}
}
