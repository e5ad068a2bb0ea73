/*
 * Contract for automatically tracing slots within a net.
 */
#nullable enable
using Prisarix.Acad;

namespace Prisarix.OPS;

public interface IAutoTraceService
{
	void AutoTraceSlots(IAcadNet net);
}
