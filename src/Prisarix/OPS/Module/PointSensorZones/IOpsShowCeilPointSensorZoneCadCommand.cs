using Prisarix.Acad.CadCommand;

namespace Prisarix.OPS.Module.PointSensorZones;

/// <summary>
/// Context menu command that shows the protection zones of the selected point detectors on the ceiling.
/// </summary>
public interface IOpsShowCeilPointSensorZoneCadCommand : ICadCommand
{
}
