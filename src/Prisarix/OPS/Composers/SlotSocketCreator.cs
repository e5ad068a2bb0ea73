/*
 * Default ISlotSocketCreator used by both slot socket composers; it builds the socket through
 * OpsModelFactory for the given net and paper.
 */
using Prisarix.Acad;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.Utils;

namespace Prisarix.OPS.Composers
{
  [Component]
  internal sealed class SlotSocketCreator : ISlotSocketCreator
  {
    public IOpsSlotSocket CreateChild(IAcadNet net, int paperId)
    {
      return OpsModelFactory.CreateDo<IOpsSlotSocket>(net, paperId);
    }
  }
}
