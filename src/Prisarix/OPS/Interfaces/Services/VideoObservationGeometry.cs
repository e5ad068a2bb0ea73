/*
 * Bundles three geometry lists for a camera view into one immutable value; the constructor rejects
 * null lists and stores them as passed, without copying.
 */
using System.Collections.Generic;
using Prisarix.Utils.Geometry3d;
using Prisarix.Utils.Point3d;

namespace Prisarix.OPS.Interfaces.Services
{
    public readonly struct VideoObservationGeometry
    {
        #region Constructor

        public VideoObservationGeometry(
            IReadOnlyList<Point3d> observationTrapeziumCroppedByContour,
            IReadOnlyList<Polyline3d> observationZones,
            IReadOnlyList<Point3d> cameraAnglesCroppedByFloor)
        {
            // Checks run in reverse parameter order, so with several nulls the error names
            // cameraAnglesCroppedByFloor first.
            Guard.ThrowIf.Argument.IsNull(cameraAnglesCroppedByFloor, nameof(cameraAnglesCroppedByFloor));
            Guard.ThrowIf.Argument.IsNull(observationZones, nameof(observationZones));
            Guard.ThrowIf.Argument.IsNull(observationTrapeziumCroppedByContour, nameof(observationTrapeziumCroppedByContour));

            this.ObservationTrapeziumCroppedByContour = observationTrapeziumCroppedByContour;
            this.ObservationZones = observationZones;
            this.CameraAnglesCroppedByFloor = cameraAnglesCroppedByFloor;
        }

        #endregion

        #region Properties

        /// <summary>
        /// A default value of the struct skips the constructor, leaving all three lists null.
        /// </summary>
        public IReadOnlyList<Point3d> ObservationTrapeziumCroppedByContour { get; }
        public IReadOnlyList<Polyline3d> ObservationZones { get; }
        public IReadOnlyList<Point3d> CameraAnglesCroppedByFloor { get; }

        #endregion
    }
}
