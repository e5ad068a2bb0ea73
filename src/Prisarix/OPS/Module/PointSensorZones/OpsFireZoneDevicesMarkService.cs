/*
 * Labels each fire sensor node of a net with its fire zone name. The zones are built once from the
 * whole net, and each IOpsFireSensor node then takes the ZoneName of the floor fire zone that
 * GetDeviceFloorFireZone returns for it.
 */
using System.Linq;
using Prisarix.Acad;
using Prisarix.OPS.Interfaces.OpsDeviceShells.FireAlarm;
using Prisarix.OPS.Module.PointSensorZones.ZoneBuilder;
using Prisarix.Utils;

namespace Prisarix.OPS.Module.PointSensorZones
{
    [Component]
    public sealed class OpsFireZoneDevicesMarkService : IOpsFireZoneDevicesMarkService
    {
        public void MarkObjects(IAcadNet net)
        {
            Guard.ThrowIf.Argument.IsNull(net, nameof(net));
            var zoneBuilder = new OpsFireZoneBuilder();
            var fireZones = zoneBuilder.BuildFireZones(net);
            foreach (var sensor in net.Nodes.OfType<IOpsFireSensor>())
            {
                var fireZone = fireZones.GetDeviceFloorFireZone(sensor);
                sensor.FireZoneName = fireZone.ZoneName;
            } 
        }
    }
}
