/*
 * Declares building a contour ray hit tester from one contour.
 */
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.RayTracing;

namespace Prisarix.OPS.Module.SoundMap;

public interface IOpsSoundMapHitTesterBuilder
{
    IContourRayHitTester Build(IAcadContour contour);
}
