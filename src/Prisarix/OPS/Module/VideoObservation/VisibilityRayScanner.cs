/*
 * Builds the plan outline of a camera's field of view by casting horizontal rays through a scene
 * of obstacle contours. The scene combines the contour around the camera with the obstacle
 * contours, each extruded to its own height. The camera sits at its offset from the main contour's
 * base point, raised to its mounting height. A half-angle derived from the nearest distance and
 * width sets the sweep, and rays are cast every 0.25 degrees around the camera azimuth. Each hit
 * point, or the ray end on a miss, is converted into the camera frame and appended, with
 * codirectional runs collapsed. An empty list is returned when there is no main contour, no scene,
 * or a NaN distance or width.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.RayTracing;

using Prisarix.Extensions;
using Prisarix.ObjectLib.WireCommon.BuildingModel;
using Prisarix.OPS.Interfaces.OpsDeviceShells.VideoSurveillance;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.OPS.Module.VideoObservation
{
    /// <summary>
    ///     Сканер лучей для трассировки поля обзора камеры.
    /// </summary>
    /// <remarks>
    ///     <b>Z = 0</b> обеспечиватся преобразованием в локальную систему координат (
    ///     <see cref="VideoObservationGeometryHelper" />
    ///     ). <br />
    ///     <b>V pitch</b> не задействован: ракурс камеры задаётся азимутом и углом
    ///     обзора.
    /// </remarks>
    [Component]
    internal sealed class VisibilityRayScanner : IVisibilityRayScanner
    {
        /// <summary>
        /// With a half-angle of 30 degrees the loop covers 60 degrees, which is about 241 rays.
        /// </summary>
        private const double RayTraceAngleStepDeg = 0.25;

        private readonly ISceneRayHitModelBuilder          _sceneRayHitModelBuilder;
        private readonly ICameraObservationContourProvider _cameraObservationContourProvider;

        /// <param name="sceneRayHitModelBuilder">Построитель модели попаданий лучей для сцены с препятствиями.</param>
        /// <param name="cameraObservationContourProvider">Поставщик контуров вокруг камеры.</param>
        public VisibilityRayScanner(
            ISceneRayHitModelBuilder                sceneRayHitModelBuilder,
            ICameraObservationContourProvider       cameraObservationContourProvider)
        {
            Guard.ThrowIf.Argument.IsNull(cameraObservationContourProvider);
            Guard.ThrowIf.Argument.IsNull(sceneRayHitModelBuilder);

            _sceneRayHitModelBuilder          = sceneRayHitModelBuilder;
            _cameraObservationContourProvider = cameraObservationContourProvider;
        }

        #region IVisibilityRayScanner members

        public IReadOnlyCollection<Point3d> GetObservationZoneContour(
            IOpsSecurityCamera camera,
            double cameraHorizontalAngleInRad,
            CameraObservationContext context)
        {
            Guard.ThrowIf.Argument.IsNull(camera);

            var setup = CreateRayTester(camera);

            if (setup is null)
            {
                return [];
            }

            // A NaN in any of these would spread through the angle and ray-length maths, so the
            // outline is abandoned instead.
            if (double.IsNaN(context.NearestInM) ||
                double.IsNaN(context.FarthestInM) ||
                double.IsNaN(context.WidthInM))
            {
                return [];
            }

            double horizontalSweepAngleInDeg = CalculateHorizontalSweepAngle(
                context.NearestInM,
                context.FarthestInM,
                context.WidthInM);

            return TraceVisibility(
                setup,
                cameraHorizontalAngleInRad,
                horizontalSweepAngleInDeg,
                camera,
                context.FarthestInM);
        }

        #endregion

        /// <summary>
        /// Returns the half sweep angle in degrees, atan((width / 2) / nearest). For example,
        /// nearest 2 and width 4 give atan(1), which is 45 degrees. A zero nearest distance, or
        /// nearest and farthest with different signs, gives 180, which makes the sweep a full
        /// circle.
        /// </summary>
        private double CalculateHorizontalSweepAngle(
            double nearestDist,
            double farthestDist,
            double nearestWidth)
        {
            if (nearestDist.IsZero())
            {
                return 180;
            }

            if (Math.Sign(nearestDist) != Math.Sign(farthestDist))
            {
                return 180;
            }

            return AngleConverter.GetDegreeFromRadians(Math.Atan(nearestWidth * 0.5 / nearestDist));
        }

        private RaySetup? CreateRayTester(IOpsSecurityCamera camera)
        {
            IAcadContour? mainContour = _cameraObservationContourProvider.GetMainContour(camera);

            if (mainContour is null)
            {
                return null;
            }

            RayHitScene? scene = CreateRayScene(camera, mainContour);

            if (scene is null)
            {
                return null;
            }

            var                  tester    = new SceneRayHitTester(scene, _sceneRayHitModelBuilder.CreateRayHitModel(scene, false));
            // The camera position is taken relative to the main contour's base point. Its Z is
            // replaced by the mounting height in millimetres.
            Point3d              camDelta  = camera.AreaPosition - ((IAreaContour)mainContour).GetBasePoint();
            var                  camPos    = new Point3d(camDelta.X, camDelta.Y, camera.MountingHeightMm);

            return new RaySetup(tester, camPos);
        }

        private RayHitScene? CreateRayScene(IOpsSecurityCamera camera, IAcadContour mainContour)
        {
            IReadOnlyList<IAcadContour> obstacles = _cameraObservationContourProvider.GetObstacleContours(camera);

            var main = new CctvRayHitLayer(mainContour, ContourHeightHelper.GetContourHeight((IAreaContour)mainContour));

            // The main contour is excluded by reference comparison, so it does not appear both as
            // the main layer and as an obstacle.
            List<RayHitLayer> others =
            [
                ..from acCon in obstacles
                where acCon != mainContour
                select new CctvRayHitLayer(acCon, ContourHeightHelper.GetContourHeight((IAreaContour)acCon))
            ];

            return new RayHitScene(main, others);
        }

        private List<Point3d> TraceVisibility(
            RaySetup raySetup,
            double cameraHorizontalAngleInRad,
            double alphaHorizontalAngle,
            IOpsSecurityCamera camera,
            double observationRadiusInM)
        {
            // The contour starts at the focal point on the camera axis, in the camera's own frame
            // like the hit points, so the outline closes on the camera side.
            var visContour = new List<Point3d>
            {
                new Point3d(camera.FocalDistance, 0, 0)
            };

            SceneRayHitTester rayTester = raySetup.Tester;
            Point3d           camPos    = raySetup.CameraPos;
            // The length for rays that hit nothing is computed once from the observation radius
            // and the half-angle.
            double            rayLength = CalculateRayLength(observationRadiusInM, alphaHorizontalAngle);

            double cameraHorizontalAngleInDeg = AngleConverter.GetDegreeFromRadians(cameraHorizontalAngleInRad);

            // The sweep runs from azimuth minus the half-angle to azimuth plus the half-angle,
            // inclusive, in degrees.
            for (double angleInDeg = cameraHorizontalAngleInDeg - alphaHorizontalAngle;
                angleInDeg <= cameraHorizontalAngleInDeg + alphaHorizontalAngle;
                angleInDeg += RayTraceAngleStepDeg)
            {
                Point3d axisX      = Point3d.AxeX;
                // The scene-frame direction comes from rotating the X axis about Z by the current
                // angle, so every ray stays horizontal at the camera height.
                Point3d absDirRay  = axisX.GetRotated(Point3d.AxeZ, AngleConverter.GetRadiansFromDegrees(angleInDeg));

                // A missed ray ends at the ray length, so the outline stays closed at the far
                // range instead of leaving a gap.
                if (!rayTester.TryGetRayIntersection(camPos, absDirRay, out Point3d hitPosition))
                {
                    hitPosition = GetRayEnd(camPos, absDirRay, rayLength);
                }

                // The point is shifted by the camera position and rotated by the azimuth, which
                // puts it in the same frame as the starting focal point.
                Point3d hitPosInCamSys = VideoObservationGeometryHelper.ToCameraCoordinateSystem(
                    hitPosition,
                    camPos,
                    cameraHorizontalAngleInRad);

                // When the helper reports the new point as codirectional with the contour's tail,
                // the previous last point is dropped. A straight run of hits therefore keeps only
                // its end points.
                if (VideoObservationGeometryHelper.IsCodirectional(visContour, hitPosInCamSys))
                {
                    visContour.RemoveAt(visContour.Count - 1);
                }

                visContour.Add(hitPosInCamSys);
            }

            return visContour;
        }
        /// <summary>
        /// The radius is clamped to at least 1 m and divided by the cosine of the half-angle, which
        /// is clamped to at least 0.001, then scaled by 1.1. For example, 10 m at 60 degrees gives
        /// 10 / 0.5 × 1.1 = 22 m. At 180 degrees the clamp gives 10 / 0.001 × 1.1 = 11000 m.
        /// </summary>
        private static double CalculateRayLength(
            double observationRadiusInM,
            double halfHorizontalAngleDeg)
        {
            observationRadiusInM = Math.Max(observationRadiusInM, 1);

            double cosHalf = Math.Max(
                Math.Cos(AngleConverter.GetRadiansFromDegrees(halfHorizontalAngleDeg)),
                0.001);

            return Math.Max(
                observationRadiusInM / cosHalf,
                observationRadiusInM) * 1.1;
        }

        /// <summary>
        /// Extends the normalized direction from the origin. The metre length is multiplied by 1000
        /// to match the millimetre mounting height used for the camera position.
        /// </summary>
        private Point3d GetRayEnd(
            Point3d origin,
            Point3d dir,
            double rayLengthInM)
        {
            double length = rayLengthInM * 1000;
            dir.Normalize();

            return new Point3d(
                origin.X + dir.X * length,
                origin.Y + dir.Y * length,
                origin.Z + dir.Z * length);
        }

        /// <summary>
        /// Pairs the hit tester with the camera position it was built for, so TraceVisibility
        /// receives both from one call.
        /// </summary>
        private sealed class RaySetup(SceneRayHitTester tester, Point3d cameraPos)
        {
            public SceneRayHitTester Tester { get; } = tester;

            public Point3d CameraPos { get; } = cameraPos;
        }
    }
}
