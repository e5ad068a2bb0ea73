/*
 * Removes points of a 3D polyline that lie on the straight path between their neighbours, keeping
 * the first and last points.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Extensions;
using Prisarix.Geometry.Objects;

namespace Prisarix.Geometry
{
    [PublicAPI]
    public static class PositionListExtensions
    {
        [PublicAPI]
        public static IReadOnlyList<Position3D> RemoveRedundant(
            this IReadOnlyList<Position3D> pointList
        )
        {
            Guard.ThrowIf.Argument.IsNull(pointList, nameof(pointList));

            // With fewer than three points none can lie in between, so the same list instance is
            // returned.
            if (pointList.Count < 3)
            {
                return pointList;
            }

            var cleaned = new List<Position3D>{pointList.First()};

            for (var i = 1; i < pointList.Count - 1; i++)
            {
                // Compares against the last kept point rather than the previous input point, so a
                // run of collinear points collapses to its two ends.
                var start = cleaned.Last();
                Guard.ThrowIf.Argument.IsNull(start, nameof(start));

                var current = pointList[i];
                var end = pointList[i + 1];

                var expectedLength = (end.ToVector() - start.ToVector()).Length();
                var oldPath = (current.ToVector() - start.ToVector()).Length()
                              + (current.ToVector() - end.ToVector()).Length();

                // A point is dropped when the path through it matches the direct length within
                // 0.00001. For example, (0,0,0), (1,0,0), (2,0,0) give 1 + 1 = 2, so the middle
                // point goes.
                if (!expectedLength.EqualsWithEpsilon(oldPath, 0.00001))
                {
                    cleaned.Add(current);
                }
            }

            cleaned.Add(pointList.Last());

            return cleaned;
        }
    }
}
