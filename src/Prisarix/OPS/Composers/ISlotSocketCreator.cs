/*
 * Contract for creating a slot socket in a net for a given paper id.
 */
#nullable enable
using Prisarix.Acad;
using Prisarix.OPS.Interfaces.OpsDeviceShells;

namespace Prisarix.OPS.Composers;

public interface ISlotSocketCreator
{
	IOpsSlotSocket CreateChild(IAcadNet net, int paperId);
}
