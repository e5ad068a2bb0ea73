/*
 * Declares wire routing over an IAcadNet, which yields a list of bus devices, and a separate wire
 * length calculation on a net.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.SCS;
using Prisarix.OPS.Interfaces.OpsDeviceShells;

namespace Prisarix.OPS.Module;

public interface IOpsBusNetBuilder
{
    List<IBusDevice> RouteWires(IAcadNet net);
    void CalcWireLength(IAcadNet net);
}
