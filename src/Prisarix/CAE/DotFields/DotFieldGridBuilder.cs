/*
 * Turns a contour zone into a regular grid of points for a dot field. BuildGrid empties the result
 * data and calls TryUpdateGridPlan, which rejects a zone whose width or height is not positive
 * with a warning box, sizes the steps through the field settings and builds a DotFieldGridPlan.
 * The plan passes every interior grid node to the result data's OnAddGridPoint hook and returns
 * those inside the contour, which become the result points.
 */
using System;
using System.Collections.Generic;
using Prisarix.Electrica;
using Prisarix.Acad.RayTracing;
using Prisarix.Utils;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Acad.Localization;
using Prisarix.Utils.Geometry;
using Prisarix.Platform.Localization;
using Prisarix.Utils.Point3d;

namespace Prisarix.CAE.DotFields
{
    /// <summary>
    /// Класс реализует построитель сетки точечного поля
    /// </summary>
    [Component]
    public sealed class DotFieldGridBuilder : IDotFieldGridBuilder
    {
        /// <summary>
        /// Окно с сообщением для пользователя
        /// </summary>
        private readonly IMessageBox _messageBox;

        /// <summary>Инициализация полей и свойств</summary>
        /// <param name="messageBox">Окно с сообщением для пользователя</param>
        public DotFieldGridBuilder(IMessageBox messageBox)
        {
            Guard.ThrowIf.Argument.IsNull(messageBox);

            _messageBox = messageBox;
        }

        /// <inheritdoc/>
        public bool BuildGrid(DotFieldResultData resultData, IContourRayHitTester hitTester)
        {
            Guard.ThrowIf.Argument.IsNull(hitTester);
            Guard.ThrowIf.Argument.IsNull(resultData);

            resultData.Clear();

            // Starts as an empty list so that a failed plan or an exception from CreatePoints
            // still leaves the result data with an empty point list rather than stale points.
            var result = new List<AmplitudePoint>();
            try
            {
                if (!TryUpdateGridPlan(resultData, hitTester, out var plan))
                {
                    return false;
                }

                result = plan.CreatePoints(resultData.OnAddGridPoint);
                return true;
            }
            finally
            {
                // Assigning ResultPoints also recomputes the data's maximum, minimum and average
                // amplitudes, and being in finally this runs on every exit, including a thrown
                // exception.
                resultData.ResultPoints = result;
            }
        }

        public bool TryUpdateGridPlan(DotFieldResultData resultData, IContourRayHitTester hitTester, out DotFieldGridPlan? plan)
        {
            Guard.ThrowIf.Argument.IsNull(hitTester);
            Guard.ThrowIf.Argument.IsNull(resultData);

            plan = null;
            var bounds = hitTester.ZoneBounds;
            // The degenerate zone is rejected here because CalculateSteps throws ArgumentException
            // for a non-positive width or height.
            if (bounds.SizeX <= 0 || bounds.SizeY <= 0)
            {
                _messageBox.Show(CadToolwareLocalizationDictionary.CreateGridFieldErrorMessage.GetLocalizedString(),
                    CadToolwareLocalizationDictionary.BoundBoxWidthOrHeightEqualZero.GetLocalizedString(), MessageBoxButton.OK, MessageBoxImage.Warning);
                return false;
            }

            var settings = resultData.DotFieldSettings;
            // For a 4000 by 1000 zone the base step is sqrt(4000 * 1000) / 400 = 5, raised to the
            // settings' minimum step if that is larger; then NStepX = 800, NStepY = 200 and both
            // steps come out as 5.
            settings.CalculateSteps(bounds.SizeX, bounds.SizeY);

            plan = new DotFieldGridPlan(bounds, settings.StepX, settings.StepY, settings.H, hitTester.ContourPoints);
            return true;
        }
    }

    public sealed class DotFieldGridPlan
    {
        private readonly BoundBox2d _bounds;
        private readonly double _stepX;
        private readonly double _stepY;
        private readonly double _height;
        private readonly IReadOnlyList<Point3d> _contourPoints;
        private readonly BoundBox2d _contourBounds;

        public DotFieldGridPlan(BoundBox2d bounds, double stepX, double stepY, double height,
            IReadOnlyList<Point3d> contourPoints)
        {
            Guard.ThrowIf.Argument.IsNull(contourPoints);

            _bounds = bounds; 
            _stepX = stepX;
            _stepY = stepY;
            _height = height;
            // The plan keeps its own array, so adding, removing or replacing items in the caller's
            // list afterwards doesn't change the plan.
            _contourPoints = Copy(contourPoints);
            _contourBounds = BoundBox2d.FromPoints(_contourPoints, point => point.X, point => point.Y);
        }

        public double MinPointDistance => _stepX;

        /// <summary>
        /// Lays the grid over the zone: the interior axis values at the plan's steps, each point at
        /// the plan's height. Every grid node is reported to <paramref name="onGridPoint"/> with
        /// whether it lies inside the contour; only the inside ones are returned, with no
        /// amplitude yet.
        /// </summary>
        /// <param name="onGridPoint">Receives X, Y and the inside flag of each grid node, or null.</param>
        public List<AmplitudePoint> CreatePoints(Action<double, double, bool>? onGridPoint = null)
        {

            var xValues = CreateAxisValues(_bounds.MinimumX, _stepX, _bounds.SizeX);
            var yValues = CreateAxisValues(_bounds.MinimumY, _stepY, _bounds.SizeY);
            var result = new List<AmplitudePoint>();
            // Y drives the outer loop, so the hook and the returned list both see nodes row by
            // row, X rising within each row.
            foreach (var y in yValues)
            {
                foreach (var x in xValues)
                {
                    var isInside = IsInsideContour(x, y);
                    onGridPoint?.Invoke(x, y, isInside);
                    if (isInside)
                    {
                        result.Add(new AmplitudePoint(new Point3d(x, y, _height), 0));
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Even-odd test of the point against the contour in plan; points off the contour's
        /// bounds are outside without walking its edges.
        /// </summary>
        private bool IsInsideContour(double x, double y)
        {
            // Fewer than three points enclose nothing; nodes lying exactly on the bounds still go
            // on to the edge walk.
            if (_contourPoints.Count < 3
                || x < _contourBounds.MinimumX || x > _contourBounds.MaximumX
                || y < _contourBounds.MinimumY || y > _contourBounds.MaximumY)
            {
                return false;
            }

            var isInside = false;
            for (int i = 0, j = _contourPoints.Count - 1; i < _contourPoints.Count; j = i++)
            {
                var a = _contourPoints[i];
                var b = _contourPoints[j];
                // An edge counts when it straddles the line at y, which also keeps b.Y - a.Y
                // nonzero, and the node lies left of the crossing. For the square
                // (0,0),(10,0),(10,10),(0,10) and node (5,5), the left edge crosses at x = 0, no
                // flip, the right at x = 10, one flip: inside.
                if ((a.Y > y) != (b.Y > y) && x < (b.X - a.X) * (y - a.Y) / (b.Y - a.Y) + a.X)
                {
                    isInside = !isInside;
                }
            }

            return isInside;
        }

        private static double[] CreateAxisValues(double origin, double step, double size)
        {
            // Both edges of the zone are excluded: origin 0, step 100, size 1000 gives trunc(10) -
            // 1 = 9 values, 100 to 900; a size under twice the step gives none.
            var count = (int)Math.Truncate(size / step) - 1;
            if (count <= 0)
            {
                return Array.Empty<double>();
            }

            var values = new double[count];
            for (var i = 0; i < count; ++i)
            {
                // The product is formed in decimal so small steps land on round values: with step
                // 0.1 the third value is origin + 0.3, where double arithmetic would give
                // 0.30000000000000004.
                values[i] = origin + (double)((decimal)(i + 1) * (decimal)step);
            }

            return values;
        }

        private static Point3d[] Copy(IReadOnlyList<Point3d> contourPoints)
        {
            var result = new Point3d[contourPoints.Count];
            for (var i = 0; i < result.Length; ++i)
            {
                result[i] = contourPoints[i];
            }
            return result;
        }
    }
}
