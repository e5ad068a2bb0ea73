using System.Collections.Generic;

namespace Prisarix.RectangularAreaCalculator
{
    /// <summary>
    /// Removes near-duplicate contour points before a rectangle is fitted.
    /// </summary>
    internal static class SimilarityCalculator
    {
        /// <summary>
        /// Points closer than this are one point; the same distance as the tolerance of the
        /// part's Point3d.
        /// </summary>
        private const double PointTolerance = 0.1;

        /// <summary>
        /// The points in their order, each left out when it lies within PointTolerance of a point
        /// already kept.
        /// </summary>
        public static List<Vector2D> Distinct(IReadOnlyList<Vector2D> points)
        {
            var result = new List<Vector2D>(points.Count);
            foreach (var point in points)
            {
                var isDuplicate = false;
                foreach (var kept in result)
                {
                    if ((point - kept).Norm() < PointTolerance)
                    {
                        isDuplicate = true;
                        break;
                    }
                }

                if (!isDuplicate)
                {
                    result.Add(point);
                }
            }

            return result;
        }
    }
}
