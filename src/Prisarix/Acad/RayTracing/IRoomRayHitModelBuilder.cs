/*
 * Contract for building a ray-hit model from a contour and height.
 */
using Prisarix.Acad.Ifaces.Contours;

namespace Prisarix.Acad.RayTracing
{
    public interface IRoomRayHitModelBuilder
    {
        RayHitModel CreateRayHitModel(IAcadContour contour, double h);
    }
}
