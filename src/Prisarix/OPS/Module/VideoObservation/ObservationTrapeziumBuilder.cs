/*
 * Builds the camera's view trapezium as points in millimeters in a local plane, with the camera
 * looking along +X. It takes the near and far border distances and widths from the geometry
 * calculator and shifts each by the focal distance. The near edge is placed symmetric about the X
 * axis. The far edge follows in reverse order, so the points run around the outline without
 * crossing.
 */
using System.Collections.Generic;
using Prisarix.Common.Guard;
using Prisarix.OPS.Interfaces.OpsDeviceShells.VideoSurveillance;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.OPS.Module.VideoObservation {
    /// <inheritdoc cref="IObservationTrapeziumBuilder" />
    [Component]
    internal sealed class ObservationTrapeziumBuilder : IObservationTrapeziumBuilder {
        private const double MmInM = 1000;

        private readonly ICameraViewGeometryCalculator _cameraViewGeometryCalculator;

        /// <see cref="ObservationTrapeziumBuilder" />
        public ObservationTrapeziumBuilder(ICameraViewGeometryCalculator cameraViewGeometryCalculator) {
            Guard.ThrowIf.Argument.IsNull(cameraViewGeometryCalculator, nameof(cameraViewGeometryCalculator));

            _cameraViewGeometryCalculator = cameraViewGeometryCalculator;
        }

        /// <inheritdoc cref="IObservationTrapeziumBuilder.GetObservationTrapezium" />
        public IReadOnlyList<Point3d> GetObservationTrapezium(IOpsSecurityCamera camera) {
            Guard.ThrowIf.Argument.IsNull(camera, nameof(camera));

            // Focal distance in meters is added to all four values, the widths included, before
            // scaling back to millimeters.
            var focalDistanceInM = camera.FocalDistance / MmInM;

            var nearestBorderDistance = _cameraViewGeometryCalculator.GetNearestBorderDistanceInM(camera) + focalDistanceInM;
            var nearestBorderWidth = _cameraViewGeometryCalculator.GetNearestBorderWidthInM(camera) + focalDistanceInM;

            var farthestBorderDistance = _cameraViewGeometryCalculator.GetFarthestBorderDistanceInM(camera) + focalDistanceInM;
            var farthestBorderWidth = _cameraViewGeometryCalculator.GetFarthestBorderWidthInM(camera) + focalDistanceInM;

            // The near edge goes from −y to +y, then the far edge from +y to −y, keeping contour
            // order.
            List<Point3d> vertex = [
                new Point3d(nearestBorderDistance, -nearestBorderWidth / 2.0, 0) * MmInM,
                new Point3d(nearestBorderDistance, nearestBorderWidth / 2.0, 0) * MmInM
            ];

            // чтобы не получить самопересечение трапеция строится исходя из позиции камеры
            if (farthestBorderDistance <= nearestBorderDistance)
                return vertex;

            // Reached only when the far edge lies beyond the near one. Otherwise just the two near
            // points are returned. Example: a zero control width gives a far distance of 0 + f,
            // which is not beyond the near distance.
            vertex.Add(new Point3d(farthestBorderDistance, farthestBorderWidth / 2.0, 0) * MmInM);
            vertex.Add(new Point3d(farthestBorderDistance, -farthestBorderWidth / 2.0, 0) * MmInM);

            return vertex;
        }
    }
}
