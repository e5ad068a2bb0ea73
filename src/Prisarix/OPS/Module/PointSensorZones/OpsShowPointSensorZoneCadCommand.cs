/*
 * Shared flow of the commands that show sensor zones for one install place; each subclass supplies
 * that place and the command name. Invoke walks the selected room contours. For each one, every
 * sensor zone is hidden first, then zones are recomputed for the matching sensors only, made
 * visible and saved. Showing one install place therefore hides the zones of the other places in
 * the same room.
 */
using System.Linq;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.ObjectService;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.OPS.Enums;
using Prisarix.OPS.Interfaces.OpsDeviceShells.FireAlarm;

namespace Prisarix.OPS.Module.PointSensorZones;

public abstract class OpsShowPointSensorZoneCadCommand : ICadCommand
{
    private readonly IOpsFirePointSensorZoneService _zoneService;
    private readonly ICadOpenService _openService;

    protected OpsShowPointSensorZoneCadCommand(ICadOpenService openService, IOpsFirePointSensorZoneService zoneService)
    {
        Guard.ThrowIf.Argument.IsNull(openService, nameof(openService));
        Guard.ThrowIf.Argument.IsNull(zoneService, nameof(zoneService));
        _openService = openService;
        _zoneService = zoneService;
    }

    public string Group => "CONTEXT_MENU_COMMANDS";
    protected abstract OpsFpsInstPlace InstallPlace { get; }
    public abstract string Name { get; }
    public CadCommandTypeEnum Type => CadCommandTypeEnum.Contour;

    public void Invoke()
    {
        var contours = _openService.GetSelectedAcadObjects().OfType<IRoomContour>();
        Guard.ThrowIf.Variable.IsNull(contours, nameof(contours));
        foreach (var contour in contours)
        {
            ShowSensorZones(contour);
        }
    }

    private void ShowSensorZones(IRoomContour contour)
    {
        // Hiding first clears zones left over from an earlier show for another install place.
        _zoneService.HideAllSensorsZones(contour);
        foreach (var fpSensor in _zoneService.CalculateZonesToFirePointSensors(contour, InstallPlace))
        {
            fpSensor.SetZoneVisibility(true);
            fpSensor.SaveMe();
        }
    }
}
