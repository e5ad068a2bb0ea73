/*
 * Adapts zone-level traversal to room-part checks. The FloorFireZone override walks each zone's
 * RoomZoneParts, keeps those accepted by ZoneFilter, and hands each one to the abstract room-part
 * CheckZone. Derived classes supply only the filter and the per-part rule.
 */
using Prisarix.Acad;
using Prisarix.CAE.ChecksLib;
using Prisarix.OPS.Module.PointSensorZones.ZoneBuilder;

namespace Prisarix.OPS.CheckModule.FireCheck;

internal abstract class OpsFireZoneAlgorithmBaseCheck : OpsFireZoneBaseCheck
{
    protected abstract bool ZoneFilter(FloorFireRoomZonePart zone);

    protected abstract void CheckZone(FloorFireRoomZonePart floorFireZone);

    protected OpsFireZoneAlgorithmBaseCheck(
        IAcadNet net,
        OpsNetFireZones netFireZones)
        : base(net, netFireZones)
    {
    }

    protected override void CheckZone(FloorFireZone zone)
    {
        Guard.ThrowIf.Argument.IsNull(zone, nameof(zone));

        foreach (var roomZone in zone.RoomZoneParts)
        {
            if (!this.ZoneFilter(roomZone))
            {
                continue;
            }

            // Overload resolution picks the FloorFireRoomZonePart overload, so this does not
            // recurse into the zone-level method.
            this.CheckZone(roomZone);
        }
    }
}
