/*
 * Show command for floor sensors. The base class hides all zones in each selected room, then
 * recomputes and shows only those of sensors with install place Floor.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.ObjectService;
using Prisarix.OPS.Enums;

namespace Prisarix.OPS.Module.PointSensorZones;

/// <summary>
/// Команда показа напольных Извещателей
/// </summary>
[CadCommand]
public sealed class OpsShowFloorPointSensorZoneCadCommand : OpsShowPointSensorZoneCadCommand, IOpsShowFloorPointSensorZoneCadCommand
{
    public OpsShowFloorPointSensorZoneCadCommand(ICadOpenService openService, IOpsFirePointSensorZoneService zoneService) : base(openService, zoneService) { }
    public override string Name => "OPS_SHOW_FLOOR_FIRE_ZONES";

    protected override OpsFpsInstPlace InstallPlace => OpsFpsInstPlace.Floor;
}
