/*
 * Wraps a trace canal with a database-canal flag and a settable cable restriction.
 */
using Prisarix.SCS;

namespace Prisarix.ObjectLib.WireCommon.Traces.Trace;

public interface IScsCanalTraceWrapper
{
    bool IsDbCanal { get; }
    IScsCanal TraceCanal { get; }
    ScsRestrictionCablesInCanalEnum RestrictCablesType { get; set; }
}
