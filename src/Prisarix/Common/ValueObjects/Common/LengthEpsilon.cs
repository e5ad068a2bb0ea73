/*
 * Holds a tolerance in meters for Length comparisons; its constructor rejects negative values and
 * accepts zero.
 */
using System;
using Prisarix.Common.InternationalSystemOfUnits;

namespace Prisarix.Common.ValueObjects.Common;

public readonly struct LengthEpsilon
{
	public LengthEpsilon(Meter meter)
	{
		if (meter.LessThan(Meter.Zero, Meter.Zero))
		{
			throw new ArgumentOutOfRangeException(nameof(meter), meter, null);
		}
			
		Value = meter;
	}

	public Meter Value { get; }
}
