/*
 * Links a segment to a feeder group by setting the embedded reference and saving its AcId, so
 * Group can re-resolve it later. It then refreshes the title, which needs the reference to be set
 * first.
 */
using Prisarix.Acad;
using Prisarix.ObjectLib.WireCommon.CaeFider.Model;
using Prisarix.Utils;

namespace Prisarix.CAE
{
	public static class GroupSegmentExtensions
	{
		public static void BindToGroup(this IBaseGroupSegment segment, ICaeFider group)
		{
			Guard.ThrowIf.Argument.IsNull(segment, nameof(segment));
			Guard.ThrowIf.Argument.IsNull(group, nameof(group));

			segment.GroupRef.RefObject = (IAcadObject)group;
			segment.GroupId = ((IAcadObject)group).AcId;
			segment.UpdateTitleName();
		}
	}
}
