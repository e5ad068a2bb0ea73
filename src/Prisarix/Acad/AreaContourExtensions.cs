using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad.Ifaces;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Common.Guard;
using Prisarix.Extensions;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad
{
    public static class AreaContourExtensions
    {
        /// <summary>
        /// Получить объекты помещаемые в рамку контура
        /// </summary>
        /// <typeparam name="T">Тип объектов для поска</typeparam>
        /// <returns>Объекты помещаемые в контур</returns>
        public static IEnumerable<T> GetAreaObjects<T>(this IAreaContour areaContour)
            where T : class, IAreaObject
        {
            Guard.ThrowIf.Argument.IsNull(areaContour, nameof(areaContour));
            if (areaContour.AreaObjects.Any())
            {
                return areaContour.AreaObjects.OfType<T>();
            }

            // Only initialises the attached-types set here; nothing is added to it in this method.
            if (areaContour.AreaContoursTypeAttached == null)
            {
                areaContour.AreaContoursTypeAttached = new HashSet<Type>();
            }

            var ugoTypes = CwPlatform.ResolveNotNull<IUgoTypes>();

            var typesToSearch = ugoTypes.GetTypes()
                                        .OfType<Type>()
                                        .Where(type => typeof(T).IsAssignableFrom(type));

            var result = new List<T>();
            foreach (var type in typesToSearch)
            {
                result.AddRange(areaContour.Net.ModelAreaData.GetObjectsInsideArea(areaContour, type, true).OfType<T>());
            }

            return result;
        }


        /// <summary>
        /// Для заданного контура и двух точек линии получить точки пересечения с границей контура
        /// </summary>
        /// <param name="contour">Контур</param>
        /// <param name="linePoint1">Точка линии</param>
        /// <param name="linePoint2">Точка линии</param>
        /// <returns>Точки пересечения</returns>
        public static List<Point3d> IntersectWithLine(this IAreaContour contour, Point3d linePoint1, Point3d linePoint2)
        {
            List<Point3d> intersectionPoints = new List<Point3d>();

            // Пересечения имеются только если у контура есть хотя бы два сегмента
            if (contour.CurvePnts.Count < 2)
            {
                return intersectionPoints;
            }

            // Для всех сегментов контура
            for (int curvePointId = 0; curvePointId < contour.CurvePnts.Count; curvePointId++)
            {
                int nextCurvePointId = curvePointId < contour.CurvePnts.Count - 1 ? curvePointId + 1 : 0;

                Point3d contourPoint1 = contour.CurvePnts[curvePointId];
                Point3d contourPoint2 = contour.CurvePnts[nextCurvePointId];

                // A line through a contour vertex can hit both adjacent segments, so the same
                // point may appear twice.
                Point3d? intersetionPoint = GetLinesIntersectionPoint(contourPoint1, contourPoint2, linePoint1, linePoint2);
                if (intersetionPoint != null)
                {
                    intersectionPoints.Add(intersetionPoint.Value);
                }
            }

            return intersectionPoints;
        }


        /// <summary>
        /// Найти точку пересечения 2х линий
        /// </summary>
        /// <param name="a1">Вектор первой линии</param>
        /// <param name="a2">Вектор первой линии</param>
        /// <param name="b1">Вектор второй линии</param>
        /// <param name="b2">Вектор второй линии</param>
        private static Point3d? GetLinesIntersectionPoint(Point3d a1, Point3d a2, Point3d b1, Point3d b2)
        {
            Point3d v1 = a2 - a1;
            Point3d v2 = b2 - b1;
            double v = v1.X * v2.Y - v1.Y * v2.X;
            if (v.EqualsWithEpsilon(0))
            {
                return null;
            }

            Point3d c = b1 - a1;
            double t = (c.X * v2.Y - c.Y * v2.X) / v;
            if (t < 0 || t > 1)
            {
                return null;
            }

            double s = (c.X * v1.Y - c.Y * v1.X) / v;
            if (s < 0 || s > 1)
            {
                return null;
            }

            return new Point3d(a1.X, a1.Y, 0) + t * v1;
        }


        /// <summary>
        /// Метод получения <see cref="IAreaContour.Bounds"/>
        /// </summary>
        public static string GetBoundsText(this IAreaContour contour)
        {
            Guard.ThrowIf.Argument.IsNull(contour, nameof(contour));

            var curvePoints = contour.CurvePnts;

            // Инициализируем минимальные и максимальные координаты первыми точками
            double minX = curvePoints[0].X;
            double minY = curvePoints[0].Y;
            double maxX = minX;
            double maxY = minY;

            // Проходим по всем точкам контура и находим минимальные и максимальные координаты
            for (int i = 1; i < curvePoints.Count; i++)
            {
                minX = Math.Min(minX, curvePoints[i].X);
                minY = Math.Min(minY, curvePoints[i].Y);
                maxX = Math.Max(maxX, curvePoints[i].X);
                maxY = Math.Max(maxY, curvePoints[i].Y);
            }

            return $"({FormatCoordinate(minX)}, {FormatCoordinate(minY)}, {FormatCoordinate(maxX)}, {FormatCoordinate(maxY)})";
        }

        /// <summary>
        /// Rounds to three significant figures with invariant culture: 1234.5 gives "1235", 12.345
        /// gives "12.35" (AwayFromZero), 0.012345 gives "0.0123". Values within epsilon of zero
        /// print "0".
        /// </summary>
        private static string FormatCoordinate(double value)
        {
            // Если абсолютное значение меньше 0.00001, возвращаем "0"
            if (value.EqualsWithEpsilon(0))
                return "0";

            // Вычисляем количество знаков после запятой, необходимых для округления до трёх значащих цифр
            int decimalPlaces = Math.Max(0, 2 - (int)Math.Floor(Math.Log10(Math.Abs(value))));

            // Округляем значение до вычисленного количества знаков после запятой
            double roundedValue = Math.Round(value, decimalPlaces, MidpointRounding.AwayFromZero);

            // Форматируем число с заданным количеством знаков после запятой
            return roundedValue.ToString("F" + decimalPlaces, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Расчёт базовой точки контура габаритов
        /// </summary>
        public static Point3d GetBasePoint(this IAreaContour areaContour)
        {
            var curvePoints = areaContour.CurvePnts;
            Point3d firstCurvePoint = curvePoints.First();

            var xPosition = firstCurvePoint.X;
            var yPosition = firstCurvePoint.Y;

            foreach (var curvePoint in curvePoints)
            {
                if (curvePoint.X < xPosition)
                {
                    xPosition = curvePoint.X;
                }

                if (curvePoint.Y < yPosition)
                {
                    yPosition = curvePoint.Y;
                }
            }

            return new Point3d(xPosition, yPosition, 0);
        }
    }
}
