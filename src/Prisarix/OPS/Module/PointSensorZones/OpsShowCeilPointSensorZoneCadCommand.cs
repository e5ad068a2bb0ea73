/*
 * Show command for ceiling sensors. It reuses the base class flow, which hides every zone in each
 * selected room and then shows only the zones of sensors whose install place is Ceil.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.ObjectService;
using Prisarix.OPS.Enums;

namespace Prisarix.OPS.Module.PointSensorZones;

/// <summary>
///   Команда для нормального отображения зон покрытия потолочных точечных датчиков
/// </summary>
[CadCommand]
public sealed class OpsShowCeilPointSensorZoneCadCommand : OpsShowPointSensorZoneCadCommand, IOpsShowCeilPointSensorZoneCadCommand
{
    public OpsShowCeilPointSensorZoneCadCommand(ICadOpenService openService, IOpsFirePointSensorZoneService zoneService) : base(openService, zoneService) { }
    public override string Name => "OPS_SHOW_CEIL_FIRE_ZONES";

    protected override OpsFpsInstPlace InstallPlace => OpsFpsInstPlace.Ceil;
}
