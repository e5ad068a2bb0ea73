/*
 * Declares a try-style farthest-point lookup on a contour, with a notifier and a silent flag.
 */
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.OPS.Interfaces.OpsDeviceShells;

namespace Prisarix.OPS.Interfaces.Services;

public interface IOpsFarthestPointService
{
    bool TryGetFarthestPoint(IAcadContour contour, IOpsNotifier notifier, bool silent);
}
