using System.Collections.Generic;

namespace Prisarix.CAE.Isolines
{
	/// <summary>
	/// Binary-search view over levels that must already be ascending. The list is held by
	/// reference, not copied.
	/// </summary>
	internal readonly struct SortedLevels
	{
		private readonly IReadOnlyList<double> _levels;

		public SortedLevels(IReadOnlyList<double> levels)
		{
			Guard.ThrowIf.Argument.IsNull(levels, nameof(levels));
			_levels = levels;
		}

		public int Count => _levels.Count;

		public double this[int index] => _levels[index];

		/// <summary>
		/// Smallest index whose level is greater than or equal to <paramref name="value"/>.
		/// </summary>
		public int LowerBound(double value)
		{
			int low = 0;
			int high = _levels.Count;
			while (low < high)
			{
				// The unsigned shift halves the sum without int overflow.
				int middle = (int)((uint)(low + high) >> 1);
				if (_levels[middle] < value)
				{
					low = middle + 1;
				}
				else
				{
					high = middle;
				}
			}

			return low;
		}

		/// <summary>
		/// Smallest index whose level is strictly greater than <paramref name="value"/>.
		/// </summary>
		public int UpperBound(double value)
		{
			int low = 0;
			int high = _levels.Count;
			while (low < high)
			{
				int middle = (int)((uint)(low + high) >> 1);
				if (_levels[middle] <= value)
				{
					low = middle + 1;
				}
				else
				{
					high = middle;
				}
			}

			return low;
		}
	}
}
