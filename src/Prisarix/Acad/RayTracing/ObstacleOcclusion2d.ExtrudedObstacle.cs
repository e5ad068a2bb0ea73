using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.RayTracing;

internal sealed partial class ObstacleOcclusion2d
{
    private sealed partial class ExtrudedObstacle
    {
        /// <summary>
        /// Whether the point lies in the obstacle: its height within the obstacle's heights (bounds included) and
        /// its plan position inside the footprint's closed contour.
        /// </summary>
        public bool Contains(Point3d point)
        {
            return _heights.Contains(point.Z)
                && _contour.IsInsideClosedContour(point.X, point.Y);
        }
    }
}
