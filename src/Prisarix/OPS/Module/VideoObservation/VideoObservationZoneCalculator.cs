/*
 * Computes a camera's observation geometry: a view trapezium cropped by the main area contour and
 * by obstacle contours, the trapezium's corner points pulled back to where rays from the camera
 * meet a contour, and a ray-traced visibility zone clipped by the cropped trapezium.
 * GetObservationZones runs these steps in a fixed order, and obstacle cropping happens only when a
 * main contour exists. Points are kept in camera-local coordinates and converted to global ones
 * with VideoObservationGeometryHelper, using the camera's AreaPosition and horizontal angle.
 * Contour operations run on global points, and their results are converted back to local points.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.RayTracing;
using Prisarix.OPS.Interfaces;
using Prisarix.OPS.Interfaces.OpsDeviceShells.VideoSurveillance;
using Prisarix.OPS.Interfaces.Services;
using Prisarix.OPS.Module.VideoObservation;
using Prisarix.Utils;
using Prisarix.Utils.Geometry;
using Prisarix.Utils.Geometry3d;
using Prisarix.Utils.Point3d;

namespace Prisarix.OPS.Module.VideoObservation;

[Component]
public sealed class VideoObservationZoneCalculator : IVideoObservationZoneCalculator {
    private readonly ICameraViewGeometryCalculator _cameraViewGeometryCalculator;
    private readonly IObservationTrapeziumBuilder _observationTrapeziumBuilder;
    private readonly IVisibilityRayScanner _visibilityRayScanner;
    private readonly ICameraObservationContourProvider _cameraObservationContourProvider;

    /// <summary>
    /// Every dependency is checked before any field is assigned, so a null argument throws and no
    /// partly built instance is left behind.
    /// </summary>
    public VideoObservationZoneCalculator(
        ICameraViewGeometryCalculator cameraViewGeometryCalculator,
        IObservationTrapeziumBuilder observationTrapeziumBuilder,
        IVisibilityRayScanner visibilityRayScanner,
        ICameraObservationContourProvider cameraObservationContourProvider) {
        Guard.ThrowIf.Argument.IsNull(cameraObservationContourProvider, nameof(cameraObservationContourProvider));
        Guard.ThrowIf.Argument.IsNull(cameraViewGeometryCalculator, nameof(cameraViewGeometryCalculator));
        Guard.ThrowIf.Argument.IsNull(visibilityRayScanner, nameof(visibilityRayScanner));
        Guard.ThrowIf.Argument.IsNull(observationTrapeziumBuilder, nameof(observationTrapeziumBuilder));

        _cameraViewGeometryCalculator = cameraViewGeometryCalculator;
        _observationTrapeziumBuilder = observationTrapeziumBuilder;
        _visibilityRayScanner = visibilityRayScanner;
        _cameraObservationContourProvider = cameraObservationContourProvider;
    }

    /// <summary>
    /// When the camera has no main contour, the trapezium stays uncropped and the obstacle contours
    /// are fetched but not applied. The corner points are then only lowered by the mounting height.
    /// </summary>
    public VideoObservationGeometry GetObservationZones(IOpsSecurityCamera camera, double cameraHorizontalAngleInRad) {
        Guard.ThrowIf.Argument.IsNull(camera, nameof(camera));

        var observationTrapezium = GetObservationTrapezium(camera);
        var mainContour = _cameraObservationContourProvider.GetMainContour(camera);
        var observationTrapeziumCropped = CropIfNeeded(camera, observationTrapezium, mainContour, cameraHorizontalAngleInRad);
        // The corner points are computed from the uncropped trapezium, not from the cropped one,
        // so main-contour cropping affects them only through ray hits.
        var anglesPoints = GetAnglesPointsCroppedByContour(camera, observationTrapezium, mainContour, cameraHorizontalAngleInRad);
        var obstacleContours = _cameraObservationContourProvider.GetObstacleContours(camera);

        if (mainContour is not null) {
            observationTrapeziumCropped = CropByObstacleContours(camera, observationTrapeziumCropped, cameraHorizontalAngleInRad, obstacleContours);
            anglesPoints = ApplyObstacleContoursToAngles(camera, anglesPoints, obstacleContours, cameraHorizontalAngleInRad);
        }

        // The ray-traced zone is clipped by the trapezium after every crop, so it can never extend
        // past the final observation zone.
        var rayTracedZone = BuildRayTracedVisibilityZone(camera, cameraHorizontalAngleInRad, observationTrapeziumCropped);
        
        return new VideoObservationGeometry(observationTrapeziumCropped, rayTracedZone, anglesPoints);
    }

    private IReadOnlyList<Point3d> CropIfNeeded(IOpsSecurityCamera camera, IReadOnlyList<Point3d> observationTrapezium, IAreaContour? contour, double cameraHorizontalAngleInRad) {
        return contour is not null
            ? CropObservationZoneByContour(camera, observationTrapezium, cameraHorizontalAngleInRad, contour)
            : observationTrapezium;
    }

    /// <summary>
    /// An empty scan result returns an empty list without calling the intersection tool. Otherwise
    /// the result may hold several polylines.
    /// </summary>
    private IReadOnlyList<Polyline3d> BuildRayTracedVisibilityZone(IOpsSecurityCamera camera, double cameraHorizontalAngleInRad, IReadOnlyCollection<Point3d> observationTrapeziumCropped) {
        var context = BuildContext(camera);
        var rayTracedContour = _visibilityRayScanner.GetObservationZoneContour(camera, cameraHorizontalAngleInRad, context);

        if (!rayTracedContour.Any())
            return new List<Polyline3d>();
        
        return ContourIntersectionTool.GetContourIntersection(observationTrapeziumCropped, rayTracedContour);
    }

    /// <summary>
    /// Each non-transparent contour crops the result of the previous one, so the order of the
    /// contours affects the final points. Transparent contours pass the points through unchanged.
    /// </summary>
    private IReadOnlyList<Point3d> ApplyObstacleContoursToAngles(IOpsSecurityCamera camera, IReadOnlyList<Point3d> angles, IReadOnlyList<IAreaContour> contours, double angle) {
        var current = angles;

        foreach (var contour in contours) {
            var skip = contour is ICctvTransparentContour { IsCctvTransparent: true };
            var tmp = skip ? current : CropAnglesPointsByObstacleContours(camera, current, contour, angle);
            current = tmp;
        }

        return current;
    }

    private IReadOnlyList<Point3d> GetAnglesPointsCroppedByContour(IOpsSecurityCamera opscamera, IReadOnlyList<Point3d> observationTrapezium,
        IAreaContour? contour, double cameraHorizontalAngleInRad) {
        // The camera sits at (FocalDistance, 0, 0) in local coordinates, and every ray toward a
        // trapezium vertex starts there.
        Point3d camPoint = new Point3d(opscamera.FocalDistance, 0, 0);

        // A missing or CCTV-transparent contour blocks nothing, so each vertex is only moved down
        // by the mounting height.
        if (contour is null or ICctvTransparentContour { IsCctvTransparent: true })
            return new List<Point3d>(observationTrapezium.Select(p =>
            {
                return (ShiftToCameraPlane(p, opscamera.MountingHeightMm));
            }));

        var result = new List<Point3d>();
        // The ray origin and each vertex are converted to global coordinates because the contour
        // is stored in global ones. The hits are converted back so that distances can be measured
        // against the local vertex v.
        var camera = VideoObservationGeometryHelper.FromCameraCoordinateSystem(camPoint, opscamera.AreaPosition, cameraHorizontalAngleInRad);

        // проходим по каждой вершине трапеции
        foreach (var v in observationTrapezium)
        {
            var vertGlobal = VideoObservationGeometryHelper.FromCameraCoordinateSystem(v, opscamera.AreaPosition, cameraHorizontalAngleInRad);
            // найдены пересечения луча камера -> вершина
            var intersections = contour.IntersectWithLine(camera, vertGlobal).Select(p => VideoObservationGeometryHelper.ToCameraCoordinateSystem(p, opscamera.AreaPosition, cameraHorizontalAngleInRad)).ToList();

            // If nothing is hit, the vertex is lowered by the mounting height, the same as in the
            // transparent case.
            if (intersections.Count == 0)
                result.Add(ShiftToCameraPlane(v, opscamera.MountingHeightMm));

            else
            {
                var visible = VideoObservationGeometryHelper.GetClosestPoint(camPoint, intersections, v);
                // The hit point keeps its X and Y, and its Z scales with how far along the
                // camera-to-vertex distance the hit lies.
                double projZ = ComputeProjectedZ(visible.DistanceToNearestPoint, visible.DistanceToOriginalPoint, opscamera.MountingHeightMm);
                var newpp = new Point3d(visible.Point.X, visible.Point.Y, projZ);
                result.Add(newpp);
            }
        }

        return result;
    }

    /// <summary>
    /// Intersections are found in the XY plane with Z set to 0, because contours are flat. The Z of
    /// each hit is then recovered from the 3D ray, so a cropped point lies on the original sight
    /// line.
    /// </summary>
    private IReadOnlyList<Point3d> CropAnglesPointsByObstacleContours(IOpsSecurityCamera camera, IReadOnlyList<Point3d> angles, IAreaContour contour, double cameraHorizontalAngleInRad) {
        var camPointLocal = new Point3d(camera.FocalDistance, 0, 0);
        var camPointGlobal = VideoObservationGeometryHelper.FromCameraCoordinateSystem(camPointLocal, camera.AreaPosition , cameraHorizontalAngleInRad);

        var result = new List<Point3d>();
        
        foreach (var anglePoint in angles) {
            var globalAngle = VideoObservationGeometryHelper.FromCameraCoordinateSystem(anglePoint, camera.AreaPosition , cameraHorizontalAngleInRad);

            // The 3D direction keeps the height difference that RestoreRayIntersection3D uses to
            // place the hit in height.
            var rayDirection3d = globalAngle - camPointGlobal;
            //flat3d
            var camPointGlobalXy = new Point3d(camPointGlobal.X, camPointGlobal.Y, 0);
            var flatAngle = new Point3d(globalAngle.X, globalAngle.Y, 0);

            var intersections = GetIntersections(contour, camPointGlobalXy, flatAngle);

            // A point whose ray crosses the contour nowhere, or only behind the camera or beyond
            // the point, is kept as is.
            if (!intersections.Any()) {
                result.Add(anglePoint);
                continue;
            }

            var onRay = FilterIntersectionsOnRay(camPointGlobalXy, flatAngle, intersections);

            if (!onRay.Any()) {
                result.Add(anglePoint);
                continue;
            }

            var closest = GetClosestIntersection(camPointGlobalXy, onRay);

            double t = ComputeRayParameter(camPointGlobal, rayDirection3d, closest);
            var full3D = RestoreRayIntersection3D(camPointGlobal, rayDirection3d, closest, t);
            result.Add(VideoObservationGeometryHelper.ToCameraCoordinateSystem(full3D, camera.AreaPosition, cameraHorizontalAngleInRad));
        }

        return result;
    }

    private List<Point3d> GetIntersections(IAreaContour contour, Point3d rayStartXy, Point3d rayEndXy)
        => contour.IntersectWithLine(rayStartXy, rayEndXy).ToList();

    /// <summary>
    /// A hit is kept only if its scalar product with the ray direction is positive, which drops
    /// hits behind the camera, and its distance from the start is no more than the ray's length.
    /// </summary>
    private List<Point3d> FilterIntersectionsOnRay(Point3d rayStartXy, Point3d rayEndXy, List<Point3d> intersections)
    {
        var rayDirectionXy = rayEndXy - rayStartXy;
        double rayLengthXy = rayDirectionXy.Length();

        return intersections
            .Where(p =>
            {
                var vector = new Point3d(p.X - rayStartXy.X, p.Y - rayStartXy.Y, 0);
                return (vector * rayDirectionXy > 0) && (vector.Length() <= rayLengthXy);
            })
            .ToList();
    }

    /// <summary>
    /// Squared XY distance is enough to order the hits and avoids a square root. First cannot fail
    /// here because the caller has already checked that the list is not empty.
    /// </summary>
    private Point3d GetClosestIntersection(Point3d rayStartXy, List<Point3d> intersections)
    {
        return intersections
            .OrderBy(p => (p.X - rayStartXy.X) * (p.X - rayStartXy.X) + (p.Y - rayStartXy.Y) * (p.Y - rayStartXy.Y))
            .First();
    }

    /// <summary>
    /// The parameter is solved from the axis with the larger direction component, which avoids
    /// dividing by a near-zero value. Example: a start at (0, 0), a direction of (10, 2, -3000) and
    /// a hit at x = 5 give t = 0.5.
    /// </summary>
    private double ComputeRayParameter(Point3d rayStart3D, Point3d direction3D, Point3d intersectionXy)
    {
        double dx = direction3D.X;
        double dy = direction3D.Y;
        if (Math.Abs(dx) > Math.Abs(dy))
            return (intersectionXy.X - rayStart3D.X) / dx;
        else
            return (intersectionXy.Y - rayStart3D.Y) / dy;
    }

    private Point3d RestoreRayIntersection3D(Point3d rayStart3D, Point3d direction3D, Point3d intersectionXy, double rayParameter)
    {
        // Continuing that example, z = start.Z - 1500, which is halfway down the ray's drop.
        double z = rayStart3D.Z + direction3D.Z * rayParameter;
        return new Point3d(intersectionXy.X, intersectionXy.Y, z);
    }

    private Point3d ShiftToCameraPlane(Point3d p, double height) => p + new Point3d(0, 0, -height);

    /// <summary>
    /// The formula reduces to -height * hit / target. For example, height 3000, hit 4 and target 10
    /// give -1200, and a hit at the target gives -height. A near-zero target returns -height
    /// directly instead of dividing.
    /// </summary>
    private double ComputeProjectedZ(double hitDistance, double targetDistance, double heightMm)
    {
        if (targetDistance <= 1e-6) return -heightMm;
        return (1 - hitDistance / targetDistance) * heightMm - heightMm;
    }

    /// <summary>
    /// If the camera stands inside an obstacle contour, the zone is cut down to that contour.
    /// Otherwise the contour is cut out of the zone. The loop stops early once fewer than three
    /// points remain, because no polygon is left to crop.
    /// </summary>
    private IReadOnlyList<Point3d> CropByObstacleContours(IOpsSecurityCamera opscamera, IReadOnlyList<Point3d> points, double angle, IReadOnlyList<IAreaContour> contours) {
        var current = points;
        foreach (var contour in contours) {
            var skip = contour is null or ICctvTransparentContour { IsCctvTransparent: true };
            if (skip) continue;

            current = IsPointInsideChecker.IsPointInside(opscamera.AreaPosition, contour.CurvePnts, true)
                ? CropObservationZoneByContour(opscamera, current, angle, contour)
                : SubtractContour(opscamera, current, angle, contour);

            if (current.Count < 3)
                break;
        }

        return current;
    }

    /// <summary>
    /// Fewer than three points or a transparent contour leave the zone untouched. If the
    /// intersection yields no part, the original zone is returned, not an empty one.
    /// </summary>
    private IReadOnlyList<Point3d> CropObservationZoneByContour(IOpsSecurityCamera opscamera, IReadOnlyList<Point3d> observationZone, double cameraHorizontalAngleInRad, IAreaContour contour) {
        if (observationZone.Count < 3)
            return observationZone;
        
        if (contour is ICctvTransparentContour { IsCctvTransparent: true })
            return observationZone;

        var zoneGlobal = observationZone.Select(p => VideoObservationGeometryHelper.FromCameraCoordinateSystem(p, opscamera.AreaPosition, cameraHorizontalAngleInRad)).ToList();
        // The intersection can split the zone into several polylines, and only the piece nearest
        // the camera is kept.
        var intersectionPolylines = ContourIntersectionTool.GetContourIntersection(zoneGlobal, contour.CurvePnts.ToList());

        var nearest = GetNearestVisibleContourPart(opscamera, intersectionPolylines);

        return nearest is null
            ? observationZone
            : nearest.Vertices.Select(p => VideoObservationGeometryHelper.ToCameraCoordinateSystem(p, opscamera.AreaPosition, cameraHorizontalAngleInRad)).ToList();
    }

    /// <summary>
    /// The difference can fall into several pieces, and only the piece nearest the camera survives.
    /// An empty list is returned when nothing is left, so CropByObstacleContours then stops.
    /// </summary>
    private IReadOnlyList<Point3d> SubtractContour(IOpsSecurityCamera opscamera, IReadOnlyList<Point3d> source, double angle, IAreaContour contour) {
        if (source.Count < 3)
            return source;

        var sourceGlobal = source.Select(p => VideoObservationGeometryHelper.FromCameraCoordinateSystem(p, opscamera.AreaPosition, angle)).ToList();
        var diff = ContourIntersectionTool.GetContourDifference(sourceGlobal, contour.CurvePnts.ToList());

        var nearest = GetNearestVisibleContourPart(opscamera, diff);

        return nearest is null
            ? new List<Point3d>()
            : nearest.Vertices.Select(p => VideoObservationGeometryHelper.ToCameraCoordinateSystem(p, opscamera.AreaPosition, angle)).ToList();
    }

    /// <summary>
    /// Each polyline is scored by the squared XY distance from its closest vertex to the camera's
    /// AreaPosition, and the lowest score wins. Ties keep the earlier polyline, and polylines with
    /// no vertices are skipped. Example: closest vertices 3 and 5 units away score 9 and 25, so the
    /// first polyline is chosen.
    /// </summary>
    private Polyline3d? GetNearestVisibleContourPart(
        IOpsSecurityCamera opsCamera, IReadOnlyList<Polyline3d> contours) {
        Guard.ThrowIf.Argument.IsNull(opsCamera, nameof(opsCamera));
        Guard.ThrowIf.Argument.IsNull(contours, nameof(contours));

        if (contours.Count == 0)
            return null;

        Polyline3d? nearest = null;
        double minDist = double.MaxValue;

        foreach (var contour in contours)
        {
            if (contour.Vertices.Count == 0)
                continue;

            double dist = contour.Vertices
                .Select(p => (p.X - opsCamera.AreaPosition.X) * (p.X - opsCamera.AreaPosition.X) +
                             (p.Y - opsCamera.AreaPosition.Y) * (p.Y - opsCamera.AreaPosition.Y))
                .Min();

            if (dist < minDist)
            {
                minDist = dist;
                nearest = contour;
            }
        }

        return nearest;
    }

    private IReadOnlyList<Point3d> GetObservationTrapezium(IOpsSecurityCamera opsCamera) {
        return _observationTrapeziumBuilder.GetObservationTrapezium(opsCamera);
    }

    /// <summary>
    /// Gathers the vertical and horizontal view angles in degrees and the border distances and
    /// width in metres into one context for the ray scanner. The argument order must match
    /// CameraObservationContext's constructor.
    /// </summary>
    private CameraObservationContext BuildContext(IOpsSecurityCamera camera) {
        return new CameraObservationContext(
            _cameraViewGeometryCalculator.GetAlphaVerticalLowerAngleInDeg(camera),
            _cameraViewGeometryCalculator.GetAlphaVerticalUpperAngleInDeg(camera),
            _cameraViewGeometryCalculator.GetAlphaHorizontalAngleInDeg(camera),
            _cameraViewGeometryCalculator.GetNearestBorderDistanceInM(camera),
            _cameraViewGeometryCalculator.GetFarthestBorderDistanceInM(camera),
            _cameraViewGeometryCalculator.GetNearestBorderWidthInM(camera)
        );
    }
}
