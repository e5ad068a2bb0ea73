/*
 * Contract that maps each current-controlling device in a net to its supply information.
 */
#nullable enable
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.OPS;
using Prisarix.OPS.Interfaces.OpsDeviceShells;

namespace Prisarix.OPS;

public interface IOpsCurrentService
{
	Dictionary<ICurrentControlDevice, DeviceSupplyInfo> CalculateCurrents(IAcadNet net);
}
