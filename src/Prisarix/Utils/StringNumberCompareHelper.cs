/*
 * Natural-order string comparison: each string is split into runs of digits and non-digits, and
 * the runs are compared in pairs, digit runs by numeric value. For example, "file2" and "file10"
 * split into [file, 2] and [file, 10], and 2 < 10 puts file2 first, where ordinal order would not.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace Prisarix.Utils
{
	public static class StringNumberCompareHelper
	{
		public static int Compare(string str1, string str2)
		{
			if (str1 == str2)
			{
				return 0;
			}

			// null sorts after any non-null string.
			if (str1 == null)
			{
				return 1;
			}

			if (str2 == null)
			{
				return -1;
			}

			var splitRegex = new Regex(@"(\d+|[^0-9]+)");

			var ar1 = splitRegex.Matches(str1)
						.Cast<Match>()
						.Select(match => match.Value)
						.ToArray();

			var ar2 = splitRegex.Matches(str2)
						.Cast<Match>()
						.Select(match => match.Value)
						.ToArray();

			for (int i = 0, l = Math.Min(ar1.Length, ar2.Length); i < l; ++i)
			{
				int i1, i2;
				// At the same position a number sorts before text; digit runs too long for int
				// fail TryParse and are compared as text.
				if (int.TryParse(ar1[i], out i1))
				{
					if (int.TryParse(ar2[i], out i2))
					{
						int c = i1.CompareTo(i2);
						if (c != 0)
						{
							return c;
						}
					}
					else
					{
						return -1;
					}
				}
				else
				{
					if (int.TryParse(ar2[i], out i2))
					{
						return 1;
					}

					// Text runs compare ordinally, so case matters and uppercase letters sort
					// before lowercase ones.
					int c = String.Compare(ar1[i], ar2[i], StringComparison.Ordinal);

					if (c != 0)
					{
						return c;
					}
				}
			}

			// When all shared runs are equal, fewer runs sort first, for example "a1" before
			// "a1b". Runs that differ only in leading zeros, such as 007 and 7, compare equal, so
			// such strings can return 0.
			if (ar1.Length != ar2.Length)
			{
				return ar1.Length.CompareTo(ar2.Length);
			}

			return 0;
		}
	}
}
