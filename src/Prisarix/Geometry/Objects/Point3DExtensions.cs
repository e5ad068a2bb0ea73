using JetBrains.Annotations;
using Prisarix.ValueObjects.Common;

namespace Prisarix.Geometry.Objects
{
    /// <summary>
    /// Методы расширения для <see cref="Point3D"/>
    /// </summary>
    [PublicAPI]
    public static class Point3DExtensions
    {
        /// <summary>
        /// Представляет указанную точку в виде вектора
        /// </summary>
        /// <param name="point3D">Трехмерная точка</param>
        /// <returns>Трехмерный вектор</returns>
        [Pure]
        public static Vector3D ToVector(this Point3D point3D)
        {
            // Copies the numbers unchanged. The values are metres.
            return new Vector3D(point3D.X, point3D.Y, point3D.Z);
        }

        /// <summary>
        /// Преобразование <see cref="Point3D"/> в объект типа <see cref="Position3D"/>.
        /// </summary>
        /// <param name="point3D">Точка</param>
        /// <returns>Перемещение</returns>
        [Pure]
        public static Position3D ToPosition(this Point3D point3D)
        {
            // Each coordinate is read as metres when building the Coordinate values.
            return new Position3D(Coordinate.FromM(point3D.X), Coordinate.FromM(point3D.Y), Coordinate.FromM(point3D.Z));
        }
    }
}
