using System.Collections.Generic;
using System.Linq;
using Prisarix.Geometry.Objects;

namespace Prisarix.RectangularAreaCalculator
{
    /// <summary>
    /// Выполняет расчет прямоугольника, наиболее близкого к контуру.
    /// </summary>
    public sealed class RectangularAreaCalculator
    {
        /// <summary>
        ///     Вычисляет прямоугольник с минимальной площадью симметрической разности с заданным контуром.
        /// </summary>
        /// <param name="contourPoints">
        ///     Высотная опорная сеть, образующая контур эксплуатационного участка.
        /// </param>
        public static RectangleArea Calculate(IEnumerable<Position3D> contourPoints)
        {
            Guard.ThrowIf.Argument.IsNull(contourPoints, nameof(contourPoints));

            // Only X and Y are used later; heights are dropped.
            IEnumerable<Point3d> points = contourPoints
                .Select(p =>
                {
                    return new Point3d(p);
                });

            var rectangleArea = new InnerAreaCalculator().Build(points);

            // A null result from Build, for a degenerate contour, is passed through as null
            // instead of an exception.
            return rectangleArea == null ? null : new RectangleArea(rectangleArea.Points.Select(ConvertVectorToPoint).ToList(), ValueObjects.Common.Efficiency.FromParts(rectangleArea.Rate));
        }

        private static Position2D ConvertVectorToPoint(Vector2D vector)
        {
            return new
                (ValueObjects.Common.Coordinate.FromM(vector.X),
                ValueObjects.Common.Coordinate.FromM(vector.Y));
        }
    }
}
