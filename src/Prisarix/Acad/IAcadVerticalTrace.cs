/*
 * Vertical trace whose Ugo rotation can be set as a point.
 */
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad;

public interface IAcadVerticalTrace : ITraceVertical
{
    void SetUgoRotation(Point3d rotation);
}
