/*
 * Contract for numbering devices within a net.
 */
#nullable enable
using Prisarix.Acad;

namespace Prisarix.OPS;

public interface IOpsNumberDeviceService
{
	void NumberDevice(IAcadNet net);
}
