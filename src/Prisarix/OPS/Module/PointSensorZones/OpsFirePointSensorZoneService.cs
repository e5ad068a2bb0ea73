/*
 * Computes, hides and assigns install places for the coverage zones of fire point sensors inside a
 * contour. Every public method first lists the contour's fire point sensors, either all of them or
 * only those at one install place, and then acts on each sensor. A zone is the sensor's circle
 * clipped by the contour outline, stored relative to the sensor and turned into the sensor's own
 * rotation. Computing zones neither shows nor saves the sensors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.OPS.Enums;
using Prisarix.OPS.Interfaces.OpsDeviceShells.FireAlarm;
using Prisarix.Utils;
using Prisarix.Utils.Geometry3d;
using Prisarix.Utils.Point3d;
using Prisarix.Utils.Point3d.PointComparers;

namespace Prisarix.OPS.Module.PointSensorZones
{
    [Component]
    public sealed class OpsFirePointSensorZoneService : IOpsFirePointSensorZoneService
    {
        /// <summary>
        /// Covers sensors at every install place, and saves each sensor right after turning its
        /// zone off.
        /// </summary>
        public void HideAllSensorsZones(IAreaContour contour)
        {
            Guard.ThrowIf.Argument.IsNull(contour, nameof(contour));
            foreach (var fpSensor in GetFirePointSensorsInRoom(contour))
            {
                fpSensor.SetZoneVisibility(false);
                fpSensor.SaveMe();
            }
        }

        /// <summary>
        /// Each sensor in the room gets an install place from the adapter, whatever its current
        /// install place is.
        /// </summary>
        public void AutoDetectSensorsInstallationPlaces(IRoomContour contour)
        {
            Guard.ThrowIf.Argument.IsNull(contour, nameof(contour));
            foreach (var sensor in GetFirePointSensorsInRoom(contour))
            {
                OpsFirePointSensorInstallationPlaceAdapter.SetInstallPlace(sensor, contour);
            }
        }

        /// <summary>
        /// Only sensors whose install place equals installPlace get new zones. They are returned so
        /// the caller can show and save them.
        /// </summary>
        public IReadOnlyList<IOpsFirePointSensor> CalculateZonesToFirePointSensors(IRoomContour roomContour, OpsFpsInstPlace installPlace)
        {
            Guard.ThrowIf.Argument.IsNull(roomContour, nameof(roomContour));
            
            var contourVertices = roomContour.CurvePnts;
            var sensors = GetFirePointSensorsInRoom(roomContour, installPlace);
            foreach (var fpSensor in sensors)
            {
                CalculateZone(fpSensor, contourVertices);
            }
            return sensors;
        }

        private void CalculateZone(IOpsFirePointSensor sensor, IReadOnlyCollection<Point3d> contourVertices)
        {
            // A radius of 0.01 or less yields an empty zone contour.
            if(sensor.ZoneRadius <= 0.01)
            {
                sensor.SetZoneContour(new List<Point3d>());
                return;
            }
            var fpZoneR = sensor.ZoneRadius;
            var fpSensorPosition = sensor.AreaPosition;

            // Only the first polygon of the intersection between the circle and the outline is
            // kept. When they do not overlap, the zone is an empty list.
            var zonePoints = ContourIntersectionTool.GetContourIntersection(
                GetCirclePolyline(fpSensorPosition, fpZoneR, 72), contourVertices)
                .FirstOrDefault()?.Vertices;
            zonePoints ??= new List<Point3d>();
            var sensorRotation = GetSensorRotation(sensor);
            // Shifts the points so the sensor sits at the origin, then rotates them by minus the
            // angle from the X axis to the sensor's rotation. A sensor with no rotation gets the X
            // axis, so its angle is zero.
            var rotatedPoints = zonePoints
                .Select(p => new Point3d(p.X - fpSensorPosition.X, p.Y - fpSensorPosition.Y, 0))
                .Select(p => p.GetRotated(Point3d.AxeZ, -MathUtils.AngleBetweenVectors(Point3d.AxeX, sensorRotation, Point3d.AxeZ)))
                .ToList();
                sensor.SetZoneContour(rotatedPoints);
        }

        private Point3d GetSensorRotation(IAcadObject sensor)
        {
            var sensorNode = sensor as IAcadNode;
            return sensorNode?.GetUgoRotation() ?? Point3d.AxeX;
        }

        /// <summary>
        /// With 72 vertices dt is 5 degrees. The first point is (X, Y + r*1000), the following
        /// points move toward +X, and the first point is repeated at the end, giving 73 points.
        /// </summary>
        private IReadOnlyList<Point3d> GetCirclePolyline(Point3d sensorAreaPosition, double zoneRadius, int numberOfVertices)
        {
            var result = new List<Point3d>(numberOfVertices + 1);
            double t = 0.0;
            double dt = 2 * Math.PI / numberOfVertices;
            for (int j = 0; j < numberOfVertices; j++)
            {
                var x = zoneRadius * Math.Sin(t) * 1000 + sensorAreaPosition.X;
                var y = zoneRadius * Math.Cos(t) * 1000 + sensorAreaPosition.Y;
                result.Add(new Point3d(x,y,0));
                t += dt;
            }

            result.Add(result[0]);
            return result;
        }

        private IReadOnlyList<IOpsFirePointSensor> GetFirePointSensorsInRoom(IAreaContour contour, OpsFpsInstPlace instPlace)
        {
            return contour.GetAreaObjects<IOpsFirePointSensor>()
                .Where(x=>x.InstalationPlace==instPlace)
                .ToList();
        }
        private IReadOnlyList<IOpsFirePointSensor> GetFirePointSensorsInRoom(IAreaContour contour)
        {
            return contour.GetAreaObjects<IOpsFirePointSensor>()
                .ToList();
        }
    }
}
