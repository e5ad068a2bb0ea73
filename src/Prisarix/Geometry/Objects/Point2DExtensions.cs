using JetBrains.Annotations;
using Prisarix.ValueObjects.Common;

namespace Prisarix.Geometry.Objects
{
    /// <summary>
    /// Методы расширения для <see cref="Point2D"/>
    /// </summary>
    [PublicAPI]
    public static class Point2DExtensions
    {
        /// <summary>
        /// Представляет указанную точку в виде вектора
        /// </summary>
        /// <param name="point2D">Двумерная точка</param>
        /// <returns>Двумерный вектор</returns>
        [Pure]
        public static Vector2D ToVector(this Point2D point2D)
        {
            // Copies the numbers unchanged. The values are metres.
            return new Vector2D(point2D.X, point2D.Y);
        }

        /// <summary>
        /// Преобразование <see cref="Point2D"/> в объект типа <see cref="Position2D"/>.
        /// </summary>
        /// <param name="point2D">Точка</param>
        /// <returns>Перемещение</returns>
        [Pure]
        public static Position2D ToPosition(this Point2D point2D)
        {
            // The point's coordinates are read as metres. Position2DExtensions.ToPoint converts
            // back.
            return new Position2D(Coordinate.FromM(point2D.X), Coordinate.FromM(point2D.Y));
        }
    }
}
