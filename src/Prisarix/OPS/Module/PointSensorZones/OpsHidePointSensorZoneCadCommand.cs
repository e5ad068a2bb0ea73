/*
 * Context-menu command that hides fire point sensor zones in the selected room contours. Invoke
 * keeps only the IRoomContour objects among the selected objects and passes each one to the zone
 * service. The service turns off every sensor zone in that contour, whatever the install place,
 * and saves the sensors.
 */
using System.Linq;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.ObjectService;
using Prisarix.CAE.RoomsAndFloors;

namespace Prisarix.OPS.Module.PointSensorZones;

/// <summary>
///   Команда скрытия зон покрытия точечных пожарных извещателей
/// </summary>
[CadCommand]
public sealed class OpsHidePointSensorZoneCadCommand : IOpsHidePointSensorZoneCadCommand
{
    private readonly ICadOpenService _openService;
    private readonly IOpsFirePointSensorZoneService _firePointSensorZoneService;

    /// <summary>
    /// Both services are required; a null one throws before any field is set.
    /// </summary>
    public OpsHidePointSensorZoneCadCommand(ICadOpenService openService, IOpsFirePointSensorZoneService firePointSensorZoneService)
    {
        Guard.ThrowIf.Argument.IsNull(firePointSensorZoneService, nameof(firePointSensorZoneService));
        Guard.ThrowIf.Argument.IsNull(openService, nameof(openService));
        _openService = openService;
        _firePointSensorZoneService=firePointSensorZoneService;
    }

    public string Group => "CONTEXT_MENU_COMMANDS";

    public string Name => "OPS_HIDE_FIRE_ZONES";

    public CadCommandTypeEnum Type => CadCommandTypeEnum.Contour;

    public void Invoke()
    {
        var contours = _openService.GetSelectedAcadObjects().OfType<IRoomContour>();
        
        Guard.ThrowIf.Variable.IsNull(contours, nameof(contours));
        foreach (var contour in contours)
        {
            HideSensorZones(contour);
        }
    }

    /// <summary>
    /// The parameter is the wider IAreaContour, though Invoke passes only room contours to it.
    /// </summary>
    private void HideSensorZones(Prisarix.Acad.Ifaces.Contours.IAreaContour contour)
    {
        _firePointSensorZoneService.HideAllSensorsZones(contour);
    }
}
