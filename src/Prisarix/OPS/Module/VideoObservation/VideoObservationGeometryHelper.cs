/*
 * Stateless geometry helpers for camera placement. They move points between world and camera-local
 * frames, pick the point nearest a reference, and test whether a new point continues a polyline's
 * direction. The two frame conversions are inverses, and both rotate only about the Z axis.
 */
using System.Collections.Generic;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.OPS.Module.VideoObservation
{
    internal sealed class VideoObservationGeometryHelper
    {
        #region Methods

        /// <summary>
        /// The offset is taken first so the rotation is about the camera position, and the negated
        /// angle cancels the camera heading.
        /// </summary>
        public static Point3d ToCameraCoordinateSystem(Point3d point, Point3d cameraPos,
            double cameraHorizontalAngleInRad)
        {
            return (point - cameraPos)
                .GetRotated(Point3d.AxeZ, -cameraHorizontalAngleInRad);
        }

        /// <summary>
        /// This is the reverse of ToCameraCoordinateSystem: it rotates by the positive angle and
        /// only then adds the position back.
        /// </summary>
        public static Point3d FromCameraCoordinateSystem(Point3d pnt, Point3d cameraPosition,
            double cameraHorizontalAngleInRad)
        {
            return pnt.GetRotated(Point3d.AxeZ, cameraHorizontalAngleInRad) + cameraPosition;
        }

        /// <summary>
        /// Throws on a null or empty list. distanceFromTarget measures reference to target and does
        /// not depend on the list.
        /// </summary>
        public static ClosestPointResult GetClosestPoint(Point3d reference, IList<Point3d> points, Point3d target)
        {
            Guard.ThrowIf.Argument.IsNullOrEmpty(points, nameof(points));

            var closestPoint = points[0];
            var distanceFromReference = (reference - closestPoint).Length();

            foreach (var point in points)
            {
                var distance = (reference - point).Length();
                // Strict comparison keeps the earliest point among equal distances.
                if (!(distance < distanceFromReference)) continue;
                closestPoint = point;
                distanceFromReference = distance;
            }

            var distanceFromTarget = (reference - target).Length();

            return new ClosestPointResult(closestPoint, distanceFromReference, distanceFromTarget);
        }

        public static bool IsCodirectional(IList<Point3d> points, Point3d newPoint)
        {
            Guard.ThrowIf.Argument.IsNull(points, nameof(points));
            // Requires at least two existing points; compares the last segment with the segment
            // from the last point to the new one.
            return points.Count > 1 && MathUtils.IsCodirectional(points[^1] - points[^2], newPoint - points[^1]);
        }

        #endregion
    }
}
