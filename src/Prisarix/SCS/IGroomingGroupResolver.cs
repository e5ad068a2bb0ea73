/*
 * Resolves a group name for a segment cable within a net, and sorts lists of cable groups.
 */
using Prisarix.Acad;
using System.Collections.Generic;

namespace Prisarix.SCS
{
	public interface IGroomingGroupResolver
	{
		void Reset();
		string ResolveCableGroup(IAcadNet net, ScsSegmentCable cable);
		void SortGroups(List<GroomingCableGroup> cableGroups);
	}
}
