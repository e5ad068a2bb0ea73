/*
 * Adds cable groups to the volumes of a grooming item, using the given cable volume attachment.
 */
using Prisarix.ObjectLib.WireCommon.Canals.Grooming.Model;
using System.Collections.Generic;

namespace Prisarix.SCS
{
	public interface IGroomingItemFiller
	{
		void AddCablesToVolumes(GroomingItem groomingItem, ICollection<GroomingCableGroup> cableGroups, ScsCableVolumeAttachment cableVolumeAttachment);
	}
}
