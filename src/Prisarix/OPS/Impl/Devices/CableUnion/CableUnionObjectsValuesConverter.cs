/*
 * Builds the list of OPS devices connected to a cable union's own device, for showing as a value
 * list. It goes up from the device's descendant port slaves, through each one's master, to the
 * owning OPS device. It also goes down from the device's descendant ports, through their slaves,
 * to each slave's owning OPS device. The two lists are then merged.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.Studio;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.OPS.Impl.Devices.CableUnion;

internal sealed class CableUnionObjectsValuesConverter : ValueListConverter<OpsCableUnion, IOpsDevice>
{
    protected override List<IOpsDevice> GetValues(OpsCableUnion cableUnion)
    {
        var result = new List<IOpsDevice>();

        var device = cableUnion.ThisDevice;
        if (device == null)
        {
            return new List<IOpsDevice>();

        }
        var ports = device.GetChildrenRecursively<IPort>();
        var portSlaves = device.GetChildrenRecursively<IPortSlave>();

        var slaves = portSlaves.OfType<IAcadMasterSlaveObject>()
                               .Select(s => s.Master)
                               .Select(m => m?.GetParent<IOpsDevice>() as IOpsDevice);

        var outs = ports.SelectMany(p => p.Slaves)
                        .ToList()
                        .Select(s => s?.GetParent<IOpsDevice>())
                        .Select(d => d as IOpsDevice);

        result.AddRange(slaves); 
        result.AddRange(outs);
        // Distinct runs before Remove, so at most one null is left, and a single Remove clears it;
        // List.Remove drops only the first match.
        result = result.Distinct().ToList();
        result.Remove(null);
        return result;
    }
}
