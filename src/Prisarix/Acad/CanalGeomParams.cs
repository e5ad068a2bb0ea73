/*
 * Holds the fixed geometry of a canal trace: layer, trace, rotation, axis points and heights, plus
 * slope data derived from them. The first constructor takes the lowest and highest heights as
 * given. It keeps CurvePoints3d equal to the flat points, with a cosine of 1, and sets the slope
 * to 90 degrees for a vertical trace and 0 otherwise. The second constructor spreads StartHeight
 * to EndHeight along the polyline in proportion to length, then derives the cosine, the height
 * range and the slope angle. That constructor's helpers read CurvePoints, StartHeight and
 * EndHeight, so those must be assigned before the helpers run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Common.Guard;
using Prisarix.Extensions;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad
{
    public sealed class CanalGeomParams
    {
        /// <summary>
        /// Position and the two continuation flags are set only here. The second constructor leaves
        /// them at their defaults, and StartHeight and EndHeight stay 0.
        /// </summary>
        public CanalGeomParams(Point3d position, double rotationAngle, AcadSystemLayer layer, AcadTrace trace, bool isModel, bool isVerticalTrace, IReadOnlyList<Point3d> curvePoints,
                               double lowestPointHeight = 0d, double highestPointHeight = 0d, string traceMarking = "",
                               bool isDownEndContinuedBySameCanal = false, bool isUpEndContinuedBySameCanal = false)
        {
            Guard.ThrowIf.Argument.IsNull(curvePoints, nameof(curvePoints));

            Position = position;
            RotationAngle = rotationAngle;
            Layer = layer;
            Trace = trace;
            IsModel = isModel;
            IsVertical = isVerticalTrace;
            CurvePoints = curvePoints;
            CurvePoints3d = curvePoints;
            CosOfSlope = 1;
            LowestPointHeight = lowestPointHeight;
            HighestPointHeight = highestPointHeight;
            SlopeDegree = isVerticalTrace ? VerticalSlopeDegree : 0;
            TraceMarking = traceMarking;
            IsDownEndContinuedBySameCanal = isDownEndContinuedBySameCanal;
            IsUpEndContinuedBySameCanal = isUpEndContinuedBySameCanal;
        }

        /// <summary>
        /// The assignment order matters. Get3dPoints, GetCosOfSlope and GetSlopeDegree all read
        /// properties set just above them.
        /// </summary>
        public CanalGeomParams(double startHeight, double endHeight, double rotationAngle, AcadSystemLayer layer, AcadTrace trace, bool isModel, bool isVerticalTrace, IReadOnlyList<Point3d> curvePoints, string traceMarking = "")
        {
            Guard.ThrowIf.Argument.IsNull(curvePoints, nameof(curvePoints));

            RotationAngle = rotationAngle;
            Layer = layer;
            Trace = trace;
            IsModel = isModel;
            IsVertical = isVerticalTrace;
            CurvePoints = curvePoints;
            StartHeight = startHeight;
            EndHeight = endHeight;
            // Once the flat points and both heights are known, this builds the 3D axis. The cosine
            // and slope below depend on it.
            CurvePoints3d = Get3dPoints(curvePoints, startHeight, endHeight);
            CosOfSlope = GetCosOfSlope();
            // For example, start 5 and end 2 give a lowest height of 2 and a highest of 5,
            // whatever the direction.
            LowestPointHeight = Math.Min(startHeight, endHeight);
            HighestPointHeight = Math.Max(startHeight, endHeight);
            SlopeDegree = GetSlopeDegree();
            TraceMarking = traceMarking;
        }

        public Point3d Position { get; }

        public double RotationAngle { get; }

        public AcadSystemLayer Layer { get; }

        public AcadTrace Trace { get; }

        public bool IsModel { get; }

        public bool IsVertical { get; }

        public double StartHeight { get; }

        public double EndHeight { get; }

        public double CosOfSlope { get; }

        public double LowestPointHeight { get; }

        public double HighestPointHeight { get; }

        public double SlopeDegree { get; }

        public string TraceMarking { get; }

        public IReadOnlyList<Point3d> CurvePoints { get; }

        public IReadOnlyList<Point3d> CurvePoints3d { get; }
        public bool IsDownEndContinuedBySameCanal { get; }
        public bool IsUpEndContinuedBySameCanal { get; }

        /// <summary>
        /// Получить вертикальные 2d точки
        /// </summary>
        /// <param name="sectionCenterHeight">Высота центра оси сечения</param>
        public IEnumerable<Point3d> GetVerticalCurvePoints(double sectionCenterHeight)
        {
            // The shift lifts an end point by the section centre height, so a continued end meets
            // the next canal at its axis.
            var shift = new Point3d(0, 0, sectionCenterHeight);
            int lastIndex = CurvePoints.Count - 1;
            for (int i = 0; i <= lastIndex; i++)
            {
                // The first point follows the down-end flag and the last point the up-end flag.
                // With a single point, only the down-end flag is checked.
                bool isContinued = i == 0
                    ? IsDownEndContinuedBySameCanal
                    : i == lastIndex && IsUpEndContinuedBySameCanal;

                // Points at ends that are not continued, and all middle points, are returned
                // unchanged.
                yield return isContinued
                    ? CurvePoints[i] + shift
                    : CurvePoints[i];
            }
        }

        /// <summary>
        /// Replaces the Z of every point with a height interpolated by distance along the polyline.
        /// For points (0,0), (3,4) and (6,8), the total length is 10. With heights 0 to 10, the
        /// middle point lies 5 along, so its height is 5.
        /// </summary>
        private IReadOnlyList<Point3d> Get3dPoints(IReadOnlyList<Point3d> curvePoints, double startHeight, double endHeight)
        {
            // The input list itself is returned only when both heights are zero. Equal non-zero
            // heights still go through interpolation, so every Z becomes that height.
            if (startHeight.EqualsWithEpsilon(endHeight) && startHeight.EqualsWithEpsilon(0d))
            {
                return curvePoints;
            }

            int pointsCount = curvePoints.Count;
            var points = new List<Point3d>(curvePoints.Count);

            // найдём фактическую длину тракта
            double totalLength = 0;
            for (int i = 1; i < pointsCount; i++)
            {
                totalLength += (curvePoints[i] - curvePoints[i - 1]).Length();
            }

            // A zero total length covers empty, single-point and coincident-point lists. Returning
            // early also avoids dividing by zero below.
            if (totalLength.EqualsWithEpsilon(0d))
            {
                return curvePoints;
            }

            points.Add(new Point3d(curvePoints[0].X, curvePoints[0].Y, startHeight));

            double currentLength = 0d;
            // высота промежуточных точек распределяется пропорционально длине от начального до конечного узла
            for (int i = 1; i < pointsCount - 1; i++)
            {
                currentLength += (curvePoints[i] - curvePoints[i - 1]).Length();
                var currentHeight = startHeight + (( currentLength / totalLength ) * ( endHeight - startHeight ));
                points.Add(new Point3d(curvePoints[i].X, curvePoints[i].Y, currentHeight));
            }

            points.Add(new Point3d(curvePoints[pointsCount - 1].X, curvePoints[pointsCount - 1].Y, endHeight));

            return points;
        }

        /// <summary>
        /// Ориентация трассы, при отсутствии трассы - вверх
        /// </summary>
        public Orientation Orientation => Trace?.Orientation ?? Orientation.Up;

        /// <summary>
        /// Получить длину трассы, исходя из точек осей, которые из построений получены
        /// </summary>
        public double GetLengthByCurvePoints3d()
        {
            double result = 0d;

            // Sums segment lengths of the height-adjusted axis. With fewer than two points the
            // result is 0.
            for (int i = 1; i < CurvePoints3d.Count; i++)
            {
                result += (CurvePoints3d[i] - CurvePoints3d[i - 1]).Length();
            }

            return result;
        }

        /// <summary>
        /// Получить длину трассы, получив её из самой трассы, не из построений
        /// </summary>
        public double GetLengthByCurvePoints()
        {
            double result = 0d;

            // Same sum over the points as passed in, ignoring any heights set by Get3dPoints.
            for (int i = 1; i < CurvePoints.Count; i++)
            {
                result += (CurvePoints[i] - CurvePoints[i - 1]).Length();
            }

            return result;
        }

        /// <summary>
        /// Вычислить угол наклона среднего сечения canalSect
        /// </summary>
        private double GetSlopeDegree()
        {
            // Only the size of the drop counts, so a trace rising or falling by the same amount
            // gets the same angle.
            double heightDiff = Math.Abs(EndHeight - StartHeight); // перепад высоты
            if (heightDiff.EqualsWithEpsilon(0d))
            {
                return 0d;
            }

            // Zero length with a non-zero drop is treated as vertical, 90 degrees. Otherwise the
            // angle is taken from the arctangent. For example, a drop of 1 over a length of 1
            // gives atan(1), which is 45 degrees.
            double length = GetLengthByCurvePoints(); // по оси
            return length.EqualsWithEpsilon(0d)
                ? VerticalSlopeDegree
                : Math.Atan(heightDiff / length) / Math.PI * 180d;
        }

        /// <summary>
        /// Вычислить косинус угла уклона канала
        /// </summary>
        private double GetCosOfSlope()
        {
            // Equal heights mean no slope, so no lengths are computed.
            if (StartHeight.EqualsWithEpsilon(EndHeight))
            {
                return 1d;
            }

            double lengthByCurvePoints3d = GetLengthByCurvePoints3d();
            double lengthByCurvePoints = GetLengthByCurvePoints();

            // The cosine is the flat length divided by the 3D length. For example, 10 over 12.5
            // gives 0.8. If either length is zero, it falls back to 1 rather than dividing by
            // zero.
            return lengthByCurvePoints3d.EqualsWithEpsilon(0d) ||
                   lengthByCurvePoints.EqualsWithEpsilon(0d)
                       ? 1d
                       : lengthByCurvePoints / lengthByCurvePoints3d;
        }

        private const double VerticalSlopeDegree = 90d;
    }
}
