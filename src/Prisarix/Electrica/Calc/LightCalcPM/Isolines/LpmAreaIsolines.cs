/*
 * Holds the contour lines of every illumination level for one area and converts them into
 * model-space contours. Each grid line with at least two points is offset by the area's base point
 * and placed at the work-surface height. It is then split into spline-sized parts and flagged as
 * closed or open. The closed flag decides which contours the fill builder later uses.
 */
using Prisarix.Acad;
using Prisarix.CAE.Isolines;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using System;
using System.Collections.Generic;
using System.Windows;
using JetBrains.Annotations;
using Prisarix.Common.Guard;

namespace Prisarix.Electrica.Calc.LightCalcPM.Isolines
{
    /// <summary>
    /// Результат построения изолиний для одной вычислительной зоны: контуры каждого уровня
    /// освещённости в плоскости сетки.
    /// </summary>
    public sealed class LpmAreaIsolines
    {
        public LpmAreaIsolines([NotNull] IReadOnlyList<IsolineLevel> levels)
        {
            Guard.ThrowIf.Argument.IsNull(levels, nameof(levels));
            Levels = levels;
        }

        /// <summary>
        /// Shared result for an area with no levels. Its level list is an empty array.
        /// </summary>
        public static LpmAreaIsolines Empty { get; } = new LpmAreaIsolines(Array.Empty<IsolineLevel>());

        [NotNull]
        public IReadOnlyList<IsolineLevel> Levels { get; }

        /// <summary>
        /// Переводит линии уровней (2D-сетка) в контуры модели (мм).
        /// </summary>
        /// <remarks>
        /// Замыкание контура определяется по совпадению первой и последней точки линии.
        /// </remarks>
        [NotNull]
        public IReadOnlyList<ContourData> ToContours([NotNull] LpmInputData inputData)
        {
            Guard.ThrowIf.Argument.IsNull(inputData, nameof(inputData));

            var areaContoursList = new List<ContourData>();
            foreach (var level in Levels)
            {
                foreach (var lineContour in level.Loops2D.Contours)
                {
                    // Lines with fewer than two points cannot form a spline and are skipped.
                    if (lineContour.Points.Count < 2)
                        continue;

                    var modelPoints = ToModelPoints(lineContour.Points, inputData);
                    var loopParts = IsolineContourSplitter.SplitToParts(modelPoints);
                    // Closure is tested on the full point array before splitting, because after
                    // the split the first and last part no longer meet.
                    areaContoursList.Add(new ContourData(level.Info, new ContourLoop(loopParts), IsClosed(modelPoints)));
                }
            }

            return areaContoursList;
        }

        [NotNull]
        private static Point3d[] ToModelPoints([NotNull] ConstantList<Point> gridPoints,
                                               [NotNull] LpmInputData inputData)
        {
            // Grid coordinates are treated as offsets from the area base point. For example, grid
            // point (1000, 500) with base (20000, 10000, 0) and a work surface at 800 becomes
            // (21000, 10500, 800).
            var basePoint = inputData.Area.GetBasePoint();
            double workSurfaceModelZ = inputData.LpmArea.WorkSurfaceHeightMm;

            var modelPoints = new Point3d[gridPoints.Count];
            for (int i = 0; i < gridPoints.Count; i++)
            {
                var point = gridPoints[i];
                modelPoints[i] = new Point3d(point.X, point.Y, workSurfaceModelZ) + basePoint;
            }

            return modelPoints;
        }

        /// <summary>
        /// A contour counts as closed when its first and last points coincide within 0.00001. Fewer
        /// than three points always counts as open, even when the two ends coincide.
        /// </summary>
        internal static bool IsClosed([NotNull] Point3d[] points)
        {
            if (points.Length < 3)
                return false;

            return points[0].Equals(points[points.Length - 1], 0.00001);
        }
    }
}
