/*
 * Contract exposing whether a contour lets rays through.
 */
namespace Prisarix.Acad.RayTracing
{
    public interface ITransparentContour
    {
        bool IsTransparent { get; }
    }
}
