/*
 * Divides a height by 1000 and formats it signed with three decimals and a comma, e.g. 1500 gives
 * "+1,500"; zero gives "0,000".
 */
using System;

namespace Prisarix.Acad
{
	public class HeightFormatUtils
	{
		public static string GetFormatedAbsolutHeight(double absoluteHeight)
		{
			if (Math.Abs(absoluteHeight) < double.Epsilon)
				return "0,000";

			return (absoluteHeight / 1000).ToString("+0.000;-0.000").Replace('.', ',');
		}
	}
}
