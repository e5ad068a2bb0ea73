using System.Collections.Generic;
using System.Linq;
using Clipper2Lib;
using Prisarix.Utils.Geometry3d;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad
{
    /// <summary>
    /// Boolean operations on plan contours (closed polygons in XY): the parts two contours share and
    /// the parts of one that lie outside the other. Contours are given by their vertices, with or
    /// without the first one repeated at the end; the result parts get the Z of the first contour.
    /// </summary>
    public static class ContourIntersectionTool
    {
        /// <summary>
        /// Decimal places the coordinates are kept with while clipping.
        /// </summary>
        private const int Precision = 4;

        /// <summary>
        /// The parts of the plan that lie inside both contours; empty when they do not overlap (a
        /// contour of fewer than three vertices has no inside).
        /// </summary>
        public static IReadOnlyList<Polyline3d> GetContourIntersection(IEnumerable<Point3d> first, IEnumerable<Point3d> second)
        {
            Guard.ThrowIf.Argument.IsNull(first, nameof(first));
            Guard.ThrowIf.Argument.IsNull(second, nameof(second));

            var subject = first.ToList();
            var clip = second.ToList();
            if (subject.Count < 3 || clip.Count < 3)
            {
                return new List<Polyline3d>();
            }

            var result = Clipper.Intersect(ToPaths(subject), ToPaths(clip), FillRule.NonZero, Precision);
            return ToPolylines(result, subject[0].Z);
        }

        /// <summary>
        /// The parts of <paramref name="first"/> that lie outside <paramref name="second"/>; empty
        /// when <paramref name="second"/> covers it whole.
        /// </summary>
        public static IReadOnlyList<Polyline3d> GetContourDifference(IEnumerable<Point3d> first, IEnumerable<Point3d> second)
        {
            Guard.ThrowIf.Argument.IsNull(first, nameof(first));
            Guard.ThrowIf.Argument.IsNull(second, nameof(second));

            var subject = first.ToList();
            var clip = second.ToList();
            if (subject.Count < 3)
            {
                return new List<Polyline3d>();
            }

            if (clip.Count < 3)
            {
                return new List<Polyline3d> { new Polyline3d(subject) };
            }

            var result = Clipper.Difference(ToPaths(subject), ToPaths(clip), FillRule.NonZero, Precision);
            return ToPolylines(result, subject[0].Z);
        }

        private static PathsD ToPaths(List<Point3d> contour)
        {
            var path = new PathD(contour.Count);
            foreach (var point in contour)
            {
                path.Add(new PointD(point.X, point.Y));
            }

            return new PathsD { path };
        }

        private static IReadOnlyList<Polyline3d> ToPolylines(PathsD paths, double z)
        {
            var result = new List<Polyline3d>(paths.Count);
            foreach (var path in paths)
            {
                // Slivers that collapse to a line or a point are no part of the plan.
                if (path.Count < 3 || Clipper.Area(path) == 0)
                {
                    continue;
                }

                result.Add(new Polyline3d(path.Select(point => new Point3d(point.x, point.y, z))));
            }

            return result;
        }
    }
}
