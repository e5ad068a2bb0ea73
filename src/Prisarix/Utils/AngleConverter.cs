/*
 * Converts angles between radians and degrees; for example, π radians gives 180, and 90 degrees
 * gives π/2.
 */
using System;

namespace Prisarix.Utils
{
	public static class AngleConverter
	{
		public static double GetDegreeFromRadians(double rad)
		{
			double dLOfAngle = (((double)rad) / Math.PI) * 180;

			return dLOfAngle;
		}

		public static double GetRadiansFromDegrees(double degree)
		{
			double dLOfAngle = (((double)degree) / 180) * Math.PI;

			return dLOfAngle;
		}
	}
}
