using Prisarix.Acad;
using Prisarix.OPS.Interfaces.OpsDeviceShells;

namespace Prisarix.OPS.Composers
{
  /// <summary>
  /// Default creator used by the parameterless composer constructors.
  /// </summary>
  internal sealed class SlotSocketCreator : ISlotSocketCreator
  {
    public IOpsSlotSocket CreateChild(IAcadNet net, int paperId)
    {
      return OpsModelFactory.CreateDo<IOpsSlotSocket>(net, paperId);
    }
  }
}
