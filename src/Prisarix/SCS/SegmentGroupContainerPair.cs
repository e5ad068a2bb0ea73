/*
 * Pairs one wire trace segment with the cable container holding its threads; both are fixed at
 * construction.
 */
namespace Prisarix.SCS
{
    public class SegmentGroupContainerPair
    {
        public SegmentGroupContainerPair(WireTraceSegmentData seg, ScsCableContainer container)
        {
            Segment = seg;
            Container = container;
        }
        public WireTraceSegmentData Segment { get; }

        public ScsCableContainer Container { get; }
    }
}
