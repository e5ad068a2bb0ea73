/*
 * Rounds a double to a multiple of a step by nearest, up or down. The result is then rounded to a
 * decimal count derived from the step to remove floating noise.
 */
using Prisarix.Kit.Doc_Core;
using System;

namespace Prisarix.Studio.DocCore
{
	public static class RoundExtent
	{

		public static Double RoundValue(this Double retValue, RoundEnum roundType, Double roundPrecision)
		{
			// Округляем до указанной точности.
			if (roundPrecision <= 0.0) { roundPrecision = 1; }
			retValue /= roundPrecision;
			switch (roundType)
			{
				case RoundEnum.Round:
					retValue = Math.Round(retValue);
					break;
				case RoundEnum.Ceiling:
					// Pre-rounding to 6 digits absorbs division noise. For example, 0.3/0.1 is
					// 2.9999999999999996, which becomes 3 and floors to 3 rather than 2. The Round
					// case uses banker's rounding, so 2.5 becomes 2.
					retValue = Math.Round(retValue, 6);
					retValue = Math.Ceiling(retValue);
					break;
				case RoundEnum.Floor:
					retValue = Math.Round(retValue, 6);
					retValue = Math.Floor(retValue);
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}
			retValue *= roundPrecision;
			retValue = Math.Round(retValue, GetResultRoundExtent(roundPrecision));
			return retValue;
		}

		public static Int32 GetResultRoundExtent(Double roundPrecision)
		{
			if (roundPrecision <= 0.0) { return 0; }

			// A step of 0.01 gives 100, then 100.5, and log10 is about 2.002, giving 3 + 1 = 4
			// digits. A step of 1 gives 2. A step of 10 gives 1.
			return (Int32)(Math.Ceiling(Math.Log10(Math.Round(1 / roundPrecision, 0) + 0.5)) + 1);
		}
	}
}
