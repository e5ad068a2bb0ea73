/*
 * Selects an object for a device from a list of its slot sockets, either untyped or as a requested
 * class. Both overloads may return null.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.OPS.Interfaces.OpsDeviceShells;

namespace Prisarix.OPS.Interfaces.Gui;
public interface IGuiSelectOpsSlotSocket
{
    public IAcadMasterSlaveObject? SelectDevice(IAcadObject device, List<IOpsSlotSocket> links);

    public T? SelectDevice<T>(IAcadObject device, List<IOpsSlotSocket> links) where T : class, IAcadObject;
}
