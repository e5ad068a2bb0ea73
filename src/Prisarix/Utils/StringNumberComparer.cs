/*
 * Exposes StringNumberCompareHelper.Compare as an IComparer<string> for sorting in natural number
 * order.
 */
using System.Collections.Generic;


namespace Prisarix.Utils
{
	public sealed class StringNumberComparer : IComparer<string>
	{
		public int Compare(string x, string y)
		{
			return StringNumberCompareHelper.Compare(x, y);
		}
	}
}
