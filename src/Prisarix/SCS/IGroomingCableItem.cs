/*
 * One grooming entry: a segment cable and its cable count.
 */
namespace Prisarix.SCS
{
	public interface IGroomingCableItem
	{
		ScsSegmentCable Cable { get; }
		int CableCount { get; }
	}
}
