using Prisarix.Acad.CadCommand;

namespace Prisarix.OPS.Module.PointSensorZones;

/// <summary>
/// Context menu command that hides the protection zones of the selected point detectors.
/// </summary>
public interface IOpsHidePointSensorZoneCadCommand : ICadCommand
{
}
