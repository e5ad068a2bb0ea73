using System;
using System.Collections.Generic;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad
{
    /// <summary>
    /// The area of a plan contour (a closed polygon in XY).
    /// </summary>
    public static class PolygonAreaCalculator
    {
        /// <summary>
        /// The area the contour encloses in XY, positive whichever way it runs (the shoelace
        /// formula; the first vertex may or may not be repeated at the end). Zero for fewer than
        /// three vertices.
        /// </summary>
        public static double CalculateContourArea(IEnumerable<Point3d> contour)
        {
            Guard.ThrowIf.Argument.IsNull(contour, nameof(contour));

            var points = new List<Point3d>(contour);
            if (points.Count < 3)
            {
                return 0;
            }

            double doubled = 0;
            for (var i = 0; i < points.Count; i++)
            {
                var current = points[i];
                var next = points[(i + 1) % points.Count];
                doubled += current.X * next.Y - next.X * current.Y;
            }

            return Math.Abs(doubled) / 2;
        }
    }
}
