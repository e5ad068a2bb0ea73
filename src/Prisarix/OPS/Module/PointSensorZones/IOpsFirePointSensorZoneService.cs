/*
 * Declares services for fire point sensor zones: computing zones for a room's sensors at one
 * install place, hiding zones, detecting install places, and marking fire zone devices in a net.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.OPS.Enums;
using Prisarix.OPS.Interfaces.OpsDeviceShells.FireAlarm;

namespace Prisarix.OPS.Module.PointSensorZones;

public interface IOpsFirePointSensorZoneService
{
    IReadOnlyList<IOpsFirePointSensor> CalculateZonesToFirePointSensors(IRoomContour roomContour,
        OpsFpsInstPlace installPlace);

    /// <summary>
    /// Takes the wider IAreaContour, not only a room contour.
    /// </summary>
    void HideAllSensorsZones(IAreaContour contour);
    void AutoDetectSensorsInstallationPlaces(IRoomContour contour);
}

public interface IOpsFireZoneDevicesMarkService
{
    void MarkObjects(IAcadNet net);
}
