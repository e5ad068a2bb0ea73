using Prisarix.Acad.CadCommand;

namespace Prisarix.OPS.Module.PointSensorZones;

/// <summary>
/// Context menu command that shows the protection zones of the point detectors of the selected rooms.
/// </summary>
public interface IOpsShowRoomPointSensorZoneCadCommand : ICadCommand
{
}
