using Prisarix.Acad;

namespace Prisarix.OPS.Interfaces.OpsDeviceShells.BoxStuff;

/// <summary>
/// Container under a junction box that holds the trains the box serves; the box adds a child for every served train.
/// </summary>
public interface IOpsBoxServeTrainsContainer : IAcadObject
{
}
