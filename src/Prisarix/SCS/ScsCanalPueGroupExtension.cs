/*
 * Returns the grooming spaces of a canal's parent trace segment that contain PUE cable group G_17,
 * running grooming first if the segment has none. The list is empty when the parent is not a
 * segment or grooming yields no spaces.
 */
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using System.Collections.Generic;

namespace Prisarix.SCS
{
	public static class ScsCanalPueGroupExtension
	{
		public static IReadOnlyList<GroomingSpaceItem> GetSpaceItemsWithFireProof(this IScsCanal canal)
		{
			Guard.ThrowIf.Argument.IsNull(canal, nameof(canal));
			var result = new List<GroomingSpaceItem>();
			if (canal.ParentObject is not IScsWireTraceSegment segBase) return result;
			if (segBase.GroomingItem == null)
				segBase.DoGrooming();

			var spaceList = segBase.GroomingItem?.GetSpaces();
			if (spaceList == null) return result;
			foreach (var space in spaceList)
				if (space.ContainsPueGroup(PueCableGroupEnum.G_17))
					result.Add(space);

			return result;
		}
	}
}
