using Prisarix.Acad.CadCommand;

namespace Prisarix.OPS.Module.PointSensorZones;

/// <summary>
/// Context menu command that finds the installation place of the selected point detectors from the room they stand in.
/// </summary>
public interface IOpsAutoDetectInstallationPlaceCommand : ICadCommand
{
}
