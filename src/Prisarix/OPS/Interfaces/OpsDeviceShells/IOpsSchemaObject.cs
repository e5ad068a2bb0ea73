using Prisarix.Acad;

namespace Prisarix.OPS.Interfaces.OpsDeviceShells;

/// <summary>
/// A device that the structural schema of the alarm system shows: the schema report collects these
/// objects from the net, groups them by the floor contour they stand in and lays out their trains.
/// </summary>
public interface IOpsSchemaObject : IAcadObject, IAreaObject
{
}
