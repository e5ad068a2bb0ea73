/*
 * Splits a long point sequence into parts of roughly 500 points, so each part can be drawn as a
 * separate spline. Neighbouring parts share their boundary point, so the pieces join without a
 * gap.
 */
using Prisarix.Utils.Point3d;
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.Common.Guard;

namespace Prisarix.Electrica.Calc.LightCalcPM.Isolines
{
    /// <summary>
    /// Длинный контур разбивается на части.
    /// </summary>
    internal static class IsolineContourSplitter
    {
        private const int MaxPointsInSpline = 500;

        [NotNull]
        public static Point3d[][] SplitToParts([NotNull] Point3d[] points)
        {
            // The part count is rounded to nearest, with halves going up. For example, 749 points
            // gives 1.498, which rounds to 1, so the array is returned whole. An empty array also
            // gives 0 parts and is returned as a single empty part.
            int partsCount = (int)Math.Round(points.Length / (double)MaxPointsInSpline, MidpointRounding.AwayFromZero);
            if (partsCount <= 1)
                return new[] { points };

            var parts = new List<Point3d[]>(partsCount);
            for (int i = 0; i < partsCount; i++)
            {
                int startIndex = i * MaxPointsInSpline;
                // Inner parts end at the first point of the next part. The last part takes
                // everything that is left. For example, 1249 points gives 2 parts: indices 0 to
                // 500, then 500 to 1248, which is 749 points. With 1250 points the count rounds up
                // to 3.
                int endIndex = i == partsCount - 1 ? points.Length - 1 : (i + 1) * MaxPointsInSpline;

                var partPoints = new Point3d[endIndex - startIndex + 1];
                for (int j = startIndex; j <= endIndex; j++)
                    partPoints[j - startIndex] = points[j];

                parts.Add(partPoints);
            }

            return parts.ToArray();
        }
    }
}
