/*
 * Finds, for a security camera, the contour it lies in and the other contours on its drawing sheet
 * that can block its view. GetMainContour tries five contour kinds in a fixed priority order and
 * returns the first contour the camera reports. GetObstacleContours calls it first. It then loads
 * every contour object from the object bank for the camera's sheet, keeps only the listed kinds
 * and drops the main contour. When the sheet's database is not open, the obstacle list is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Common.Extensions;
using Prisarix.Common.Guard;
using Prisarix.ObjectLib.WireCommon.BuildingModel;
using Prisarix.OPS.Interfaces.OpsDeviceShells.VideoSurveillance;
using Prisarix.Utils;

namespace Prisarix.OPS.Module.VideoObservation {
    /// <inheritdoc cref="ICameraObservationContourProvider" />
    [Component]
    internal sealed class CameraObservationContourProvider : ICameraObservationContourProvider {
        private readonly IAcadDBSetter _acadDBSetter;
        private readonly IObjectBankCollection _objectBankCollection;

        /// <summary>
        /// Priority order for the main contour: room first, then floor, building area, zone area
        /// and territory area. The same list also decides which contour kinds count as obstacles.
        /// </summary>
        private static readonly Type[] ContourHierarchy = [
            typeof(IRoomContour),
            typeof(IScsFloorContour),
            typeof(IBimBuildingAreaContour),
            typeof(IBimZoneAreaContour),
            typeof(IBimTerritoryAreaContour),
        ];

        /// <see cref="CameraObservationContourProvider" />
        public CameraObservationContourProvider(IAcadDBSetter acadDBSetter, IObjectBankCollection objectBankCollection) {
            Guard.ThrowIf.Argument.IsNull(objectBankCollection, nameof(objectBankCollection));
            Guard.ThrowIf.Argument.IsNull(acadDBSetter, nameof(acadDBSetter));

            _acadDBSetter = acadDBSetter;
            _objectBankCollection = objectBankCollection;
        }

        /// <inheritdoc cref="ICameraObservationContourProvider.GetMainContour" />
        public IAcadContour? GetMainContour(IOpsSecurityCamera camera) {
            Guard.ThrowIf.Argument.IsNull(camera, nameof(camera));

            // The first match wins, so a camera that has both a room and a floor contour gets the
            // room. When none of the five kinds match, the result is null.
            foreach (var type in ContourHierarchy) {
                var contour = camera.GetContourByType(type);
                if (contour is not null) {
                    return contour;
                }
            }

            return default;
        }

        /// <inheritdoc cref="ICameraObservationContourProvider.GetObstacleContours" />
        public IReadOnlyList<IAcadContour> GetObstacleContours(IOpsSecurityCamera camera) {
            Guard.ThrowIf.Argument.IsNull(camera, nameof(camera));

            var mainContour = GetMainContour(camera);

            // Any contour of a listed kind other than the main one is an obstacle, including other
            // rooms and the floor. If there is no main contour (null), this test excludes nothing.
            return GetContoursByType(camera, typeof(IAcadContour))
                .Where(c => c != mainContour && ContourHierarchy.Any(t => t.IsInstanceOfType(c)))
                .ToList();
        }

        private IEnumerable<IAcadContour> GetContoursByType(IOpsSecurityCamera camera, Type objType) {
            var net = camera.Net;
            var paperId = camera.AcId.paperId;

            // Objects are fetched only from an open sheet database; otherwise an empty sequence is
            // returned. Fetched ids are opened through the camera's net, and OfType drops anything
            // that is not a contour.
            return !_acadDBSetter.IsOpenedDB(paperId)
                ? []
                : _objectBankCollection.GetObjects(objType, paperId, true)
                    .Select(net.OpenObject)
                    .OfType<IAcadContour>();
        }
    }
}
