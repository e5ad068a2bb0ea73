/*
 * Wraps nullable doubles in arrays so that record fields holding arrays accept single values or
 * per-case triples.
 */
namespace Prisarix.Electrica.AddIn.Reports.ShortCircuitCurrentReport
{
	internal static class ArrayMaker
	{
		public static double?[] MakeArray(this double? value)
		{
			return new[] { value };
		}

		public static double?[] MakeArray(this double value)
		{
			return new double?[] { value };
		}

		public static double?[] MakeArray(params double?[] values)
		{
			return values;
		}
	}
}
