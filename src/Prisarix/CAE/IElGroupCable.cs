/*
 * Pairs a segment cable that can be set with a trace segment that is read-only.
 */
namespace Prisarix.CAE;

using Prisarix.Acad;

public interface IElGroupCable
{
    Prisarix.SCS.ScsSegmentCable SegmentCable
    {
        get;
        set;
    }

    ITraceSegment TraceSegment
    {
        get;
    }
}
