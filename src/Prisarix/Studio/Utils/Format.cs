/*
 * Turns numbers into display text: doubles are rounded to a set count of decimals, and byte counts
 * are broken into 1024-based units with the exact total appended.
 */
using Prisarix.Extensions;
using System;
using System.Text;

namespace Prisarix.Studio.Utils
{
	public sealed class Format
	{
		private const int defPrec = 3;

		public static string FormatValue(double value, int prec)
		{
			// Rounds first, so 2.34567 with prec 3 becomes 2.346 before DoubleParser formats it.
			return DoubleParser.ToString(Math.Round(value, prec));
		}

		public static string FormatValue(double value)
		{
			return FormatValue(value, defPrec);
		}

		public static string FormatMemory(long size)
		{
			if (size == 0)
				return "0";

			StringBuilder result = new StringBuilder();

			bool negated = false;

			if (size < 0)
			{
				negated = true;
				size *= -1;
				result.Append("-");
			}

			// 1023 masks the 10 bits of each unit. Terabytes are not masked, so that count can
			// exceed 1023.
			const long span = (1 << 10) - 1;

			long tSize = (size) >> 40;
			if (tSize > 0)
			{
				result.Append(tSize);
				result.Append(" Tb ");
			}

			long gSize = ((size) >> 30) & span;
			if (gSize > 0)
			{
				result.Append(gSize);
				result.Append(" Gb ");
			}

			long mSize = ((size) >> 20) & span;
			if (mSize > 0)
			{
				result.Append(mSize);
				result.Append(" Mb ");
			}

			long kSize = ((size) >> 10) & span;
			if (kSize > 0)
			{
				result.Append(kSize);
				result.Append(" Kb ");
			}

			long bSize = (size) & span;
			if (bSize > 0)
			{
				result.Append(bSize);
				result.Append(" b");
			}

			// Example: 1536 gives "1 Kb 512 b (1536)". Below 1024 only the bytes appear, as in
			// "500 b", with no total in parentheses.
			if (tSize > 0 || gSize > 0 || mSize > 0 || kSize > 0)
			{
				result.Append(" (");

				if (negated)
					result.Append("-");

				result.Append(size);
				result.Append(")");
			}

			return result.ToString();
		}
	}
}
