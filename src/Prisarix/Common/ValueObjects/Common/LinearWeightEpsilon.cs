/*
 * Tolerance in kilograms per meter, used as LinearWeight.Epsilon; the constructor throws
 * ArgumentOutOfRangeException for negative values and accepts zero. A default instance skips the
 * constructor and its check.
 */
using System;
using Prisarix.Common.InternationalSystemOfUnits;

namespace Prisarix.Common.ValueObjects.Common;

public readonly struct LinearWeightEpsilon
{
	public LinearWeightEpsilon(KilogramPerMeter kilogramPerMeter)
	{
		if (kilogramPerMeter.LessThan(KilogramPerMeter.Zero, KilogramPerMeter.Zero))
		{
			throw new ArgumentOutOfRangeException(nameof(kilogramPerMeter), kilogramPerMeter, null);
		}

		Value = kilogramPerMeter;
	}

	public KilogramPerMeter Value { get; }
}
