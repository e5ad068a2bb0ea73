/*
 * One directed link between two joints through a segment, priced by the segment length or by a
 * filter. A NaN cost marks the link closed, and the search skips such links.
 */
using Prisarix.Common.Nets;

namespace Prisarix.Common.Nets
{
    public sealed class DijkstraTraceBridge : IDijkstraTraceBridge
    {
        // полная длина в трассе
        private readonly double _length;

        public IDijkstraJoint FirstJoint { get; }

        public IDijkstraJoint SecondJoint { get; }

        public IDijkstraSegment Segment { get; }

        public DijkstraTraceBridge(IDijkstraJoint firstJoint, IDijkstraJoint secondJoint,
            IDijkstraSegment segment, double len)
        {
            _length = len;
            FirstJoint = firstJoint; SecondJoint = secondJoint; Segment = segment;
        }

        /// <summary>
        /// A single bridge is its own cheapest choice; the cost may be NaN.
        /// </summary>
        DijkstraTraceBridge IDijkstraTraceBridge.GetBridgeMinCost(object filter, out double cost)
        {
            cost = GetBridgeCost(filter);

            return this;
        }

        internal double GetBridgeCost(object filter)
        {
            // With an IDijkstraFilter, its FilterObject decides whether the segment can be passed
            // and the filter sets the cost. Any other object is checked against the segment's
            // group directly, and the stored length is then the cost.
            if (filter is IDijkstraFilter f)
            {
                if (!IsWayByFilterObject(f.FilterObject))
                    return double.NaN;

                return f.GetSegmentCost(Segment);
            }

            return GetBridgeCostByFilterObject(filter);
        }

        private double GetBridgeCostByFilterObject(object filter)
        {
            return !IsWayByFilterObject(filter) ? double.NaN : _length;
        }

        private bool IsWayByFilterObject(object filter)
        {
            if (filter == null)
                return true;

            return Segment.IsWayByGroup(filter);
        }
    }
}
