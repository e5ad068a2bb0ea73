/*
 * Captures the Txl power and control cables routed on one trace segment, so that two segments can
 * be compared by their cable contents. A record is built either from a segment or from a ready
 * list. Equals matches the cables field by field, and the hash is the cable count.
 */
using Prisarix.Acad;
using Prisarix.SCS;
using Prisarix.Studio;
using System.Collections.Generic;

namespace Prisarix.CAE
{
    public sealed class TraceCasheRecord
    {
        private readonly List<ScsSegmentCable> _cables;

        public List<ITraceSegment> Segments { get; } = new();

        public TraceCasheRecord(ITraceSegment segment)
        {
            _cables = GetTraceSegmentCables(segment);
        }

        public TraceCasheRecord(List<ScsSegmentCable> cables)
        {
            // The list itself is kept, not copied, so later changes to it change what this record
            // compares.
            _cables = cables;
        }

        private List<ScsSegmentCable> GetTraceSegmentCables(ITraceSegment segment)
        {
            // A segment whose real trace is not a wire trace segment gives an empty record.
            if (segment.RealTrace is not IScsWireTraceSegment realTrace)
            {
                return new List<ScsSegmentCable>();
            }

            var cables = new List<ScsSegmentCable>();

            foreach (ScsSegmentCable routeCable in realTrace.RouteCables)
            {
                // Route cables that belong to other segments of the same trace are left out.
                if (routeCable.SegId != segment.SegmentId)
                {
                    continue;
                }

                if (routeCable.AppType == ApplicationTypeEnum.Txl &&
                    routeCable.ConnectionType == CableTypeEnum.POWER)
                {
                    cables.Add(routeCable);
                    continue;
                }

                if (routeCable.AppType == ApplicationTypeEnum.Txl &&
                    routeCable.ConnectionType == CableTypeEnum.CONTROL)
                {
                    cables.Add(routeCable);
                }
            }

            return cables;
        }


        public override bool Equals(object obj)
        {
            var other = obj as TraceCasheRecord;

            // A null or non-record argument makes other?._cables.Count null, which never equals an
            // int, so the result is false.
            if (_cables.Count != other?._cables.Count)
            {
                return false;
            }

            // Each of other's cables only needs some counterpart here, with no one-to-one pairing.
            // With equal counts, this {A, B} equals other {A, A}, but the reverse comparison is
            // false.
            foreach (var cable in other._cables)
            {
                if (GetCable(cable) == null)
                {
                    return false;
                }
            }

            return true;
        }

        private ScsSegmentCable GetCable(ScsSegmentCable cable)
        {
            foreach (var srcCab in _cables)
            {
                // Segment id, marking and any other fields are not compared. Only these seven must
                // agree.
                if (srcCab.AppType == cable.AppType &&
                    srcCab.ConnectionType == cable.ConnectionType &&
                    srcCab.CableType == cable.CableType &&
                    srcCab.MasterIdRef.AcId == cable.MasterIdRef.AcId &&
                    srcCab.OutIdRef.AcId == cable.OutIdRef.AcId &&
                    srcCab.DbId == cable.DbId &&
                    srcCab.CableCount == cable.CableCount)
                {
                    return srcCab;
                }
            }

            return null;
        }


        /// <summary>
        /// The hash depends only on the cable count, which equal records always share.
        /// </summary>
        public override int GetHashCode()
        {
            return _cables.Count;
        }
    }
}
