/*
 * Keeps only the closest item offered so far: Add accepts an item only when it is strictly nearer
 * than the stored distance, which starts at double.MaxValue, and that distance serves as the
 * search bound.
 */
using System.Collections.Generic;
using Prisarix.Common.Guard;

namespace Prisarix.Common.ValueObjects.Geometry.KdTree
{
	internal sealed class SingleNearestNeighbour<TItem> : INearestNeighbourList<TItem> where TItem : class
	{
		private double _distance = double.MaxValue;
		private TItem _item;

		public bool IsCapacityReached => _item != null;

		public double GetFurtherestDistance()
		{
			return _distance;
		}

		public bool Add(TItem item, double distance)
		{
			// Equal distances are rejected, so the first of tied items stays.
			if (distance >= _distance)
			{
				return false;
			}

			_item     = item;
			_distance = distance;
			return true;
		}

		public IEnumerable<TItem> GetOrderedItems()
		{
			if (_item == null)
			{
				yield break;
			}

			yield return _item;
		}

		internal TItem GetNearestNeighbour()
		{
			// Throws until an item has been added.
			Guard.ThrowIf.Field.IsNull(_item);
			return _item;
		}
	}
}
