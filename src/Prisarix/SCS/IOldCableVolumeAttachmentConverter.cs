/*
 * Converts a cable volume attachment using the given segment cables; it returns nothing.
 */
using System.Collections.Generic;

namespace Prisarix.SCS
{
	public interface IOldCableVolumeAttachmentConverter
	{
		void Convert(ScsCableVolumeAttachment volumeAttachment, List<ScsSegmentCable> cables);
	}
}
