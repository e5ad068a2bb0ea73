/*
 * Immutable record pairing a trace id with an int StartCpInd.
 */
using Prisarix.Acad;

namespace Prisarix.CAE.Module.ChangeSlopeOfTraces;

public sealed record VisitInfo(GlobalId TraceId, int StartCpInd);
