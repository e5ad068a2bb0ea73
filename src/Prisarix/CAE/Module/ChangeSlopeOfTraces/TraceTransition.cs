/*
 * Parent and current trace; a null parent marks a start trace.
 */
namespace Prisarix.CAE.Module.ChangeSlopeOfTraces;

public sealed record TraceTransition(TraceInfo Parent, TraceInfo Current);
