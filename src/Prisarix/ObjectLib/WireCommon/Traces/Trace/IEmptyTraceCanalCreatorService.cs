/*
 * Creates an empty canal for a single trace segment.
 */
using Prisarix.SCS;

namespace Prisarix.ObjectLib.WireCommon.Traces.Trace;

public interface IEmptyTraceCanalCreatorService
{
    void CreateEmptyTraceCanal(IScsWireTraceSegment trace);
}
