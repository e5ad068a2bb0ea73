/*
 * Show command for install place Room. The base class hides all zones in each selected room
 * contour, then computes, shows and saves the zones of sensors marked Room.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.ObjectService;
using Prisarix.OPS.Enums;

namespace Prisarix.OPS.Module.PointSensorZones;

/// <summary>
/// Команда показа помещений Извещателей
/// </summary>
[CadCommand]
public sealed class OpsShowRoomPointSensorZoneCadCommand : OpsShowPointSensorZoneCadCommand, IOpsShowRoomPointSensorZoneCadCommand
{
    public OpsShowRoomPointSensorZoneCadCommand(ICadOpenService openService, IOpsFirePointSensorZoneService zoneService) : base(openService, zoneService) { }

    public override string Name => "OPS_SHOW_ROOM_FIRE_ZONES";

    protected override OpsFpsInstPlace InstallPlace => OpsFpsInstPlace.Room;
}
