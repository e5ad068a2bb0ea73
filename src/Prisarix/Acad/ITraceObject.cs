/*
 * Trace object that exposes its list of segments and its length.
 */
using System.Collections.Generic;

namespace Prisarix.Acad;

public interface ITraceObject : IAcadObject
{
    List<ITraceSegment> Segments { get; }
    double Length { get; }
}
