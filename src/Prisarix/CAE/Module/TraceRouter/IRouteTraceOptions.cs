/*
 * Exposes the DrawSlopeMode used when traces are routed.
 */
using Prisarix.Acad.Interop.Enum;
using Prisarix.Acad.SlopeTraceKit;

namespace Prisarix.CAE.Module.TraceRouter;

public interface IRouteTraceOptions
{
	DrawSlopeMode DrawSlopeMode { get; }
}
