using System;
using JetBrains.Annotations;
using Prisarix.Extensions;
using Prisarix.ValueObjects.Common;

namespace Prisarix.Geometry.Objects
{
    /// <summary>
    /// Перемещение в двухмерном пространстве
    /// </summary>
    [Serializable]
    [PublicAPI]
    public sealed class Position2D : IEquatable<Position2D>
    {
        /// <summary>
        /// Перемещение 0;0
        /// </summary>
        public static Position2D Zero { get; } = new Position2D(Coordinate.FromM(0), Coordinate.FromM(0));

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="x">Смещение по х</param>
        /// <param name="y">Смещение по у</param>
        /// <exception cref="System.ArgumentNullException"></exception>
        public Position2D(Coordinate x, Coordinate y)
        {
            // Both coordinates must be non-null.
            Guard.ThrowIf.Argument.IsNull(x, nameof(x));
            Guard.ThrowIf.Argument.IsNull(y, nameof(y));

            X = x;
            Y = y;
        }

        /// <summary>
        /// Межосьевое расстояние
        /// </summary>
        public Coordinate X { get; }

        /// <summary>
        /// Ширина
        /// </summary>
        public Coordinate Y { get; }

        /// <summary>
        /// Расстояние до нуля
        /// </summary>
        /// <returns></returns>
        [Pure]
        public Distance DistanceFromZero()
        {
            return DistanceTo(Zero);
        }

        /// <summary>
        /// Вычисляет расстояние до указанного перемещения
        /// </summary>
        /// <param name="position">Перемещение, до которого необходимо вычислить расстояние</param>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException"></exception>
        [Pure]
        public Distance DistanceTo(Position2D position)
        {
            Guard.ThrowIf.Argument.IsNull(position, nameof(position));
            // Euclidean distance with both positions converted to metres.
            return Distance.FromM((this.ToVector() - position.ToVector()).Length());
        }

        /// <summary>
        /// Перемещение в другую координатную систему
        /// </summary>
        /// <param name="coordinateSystem">Координатная система</param>
        /// <returns>Перемещение в новой системе координат</returns>
        /// <exception cref="ArgumentNullException"></exception>
        [Pure]
        public Position2D ToNewCoordinateSystem(CoordinateSystem2D coordinateSystem)
        {
            Guard.ThrowIf.Argument.IsNull(coordinateSystem, nameof(coordinateSystem));
            // Linear part: the system's X and Y members give where the unit axes point in the
            // outer system. Their components weight this position's X and Y.
            var newX = X * coordinateSystem.X.X + Y * coordinateSystem.Y.X;
            var newY = X * coordinateSystem.X.Y + Y * coordinateSystem.Y.Y;
            // The system's Position is added after the linear part, so the origin moves to
            // Position. Example: axes (0;1) and (-1;0) with Position (10;0) map (1;0) to (10;1).
            return (new Position2D(newX, newY).ToPoint() + coordinateSystem.Position.ToVector()).ToPosition();
        }

        /// <summary>
        /// Поворот вокруг заданного центра на заданный угол
        /// </summary>
        /// <param name="center">Центр вращения</param>
        /// <param name="angle">Угол поворота</param>
        /// <returns>Перемещение в новой системе координат</returns>
        [Pure]
        public Position2D Rotate(Position2D center, Angle angle)
        {
            // Rotates counter-clockwise about center for a positive angle. Example: (2;1) about
            // (1;1) by 90° gives (1;2).
            var sin = angle.Sin;
            var cos = angle.Cos;
            var newX = (X - center.X) * cos - (Y - center.Y) * sin;
            var newY = (X - center.X) * sin + (Y - center.Y) * cos;
            // Center is added back so the rotation is about center, not about the origin.
            return new Position2D(newX + center.X, newY + center.Y);
        }

        /// <inheritdoc />
        [Pure]
        public override bool Equals(object obj)
        {
            // Equals(object) returns true for the same reference. Otherwise an object that is not
            // a Position2D becomes null and compares unequal.
            return ReferenceEquals(this, obj) || Equals(obj as Position2D);
        }

        /// <inheritdoc />
        [Pure]
        public override int GetHashCode()
        {
            // unchecked lets the multiplication wrap instead of throwing when checked arithmetic
            // is enabled.
            return unchecked(X.GetHashCode() * 397 ^ Y.GetHashCode());
        }

        /// <inheritdoc />
        [Pure]
        public bool Equals(Position2D other)
        {
            // Exact comparison of the ValueInInternationalSystemOfUnits values, with no tolerance.
            return other != null && ((ValueInInternationalSystemOfUnits) X).Equals((ValueInInternationalSystemOfUnits) other.X) && ((ValueInInternationalSystemOfUnits) Y).Equals((ValueInInternationalSystemOfUnits) other.Y);
        }

        /// <summary>
        /// Указывает на равность текущего объекта и другого объекта с заданной точностью
        /// </summary>
        /// <param name="other">Другое перемещение</param>
        /// <param name="epsilon">Точность, с которой вычисляется равность</param>
        /// <returns>True - перемещения равны в пределах погрешности, иначе - false</returns>
        [Pure]
        public bool Equals(Position2D other, Distance epsilon)
        {
            Guard.ThrowIf.Argument.IsNull(epsilon, nameof(epsilon));
            // Inclusive comparison: a difference exactly equal to epsilon counts as equal.
            return (ValueInInternationalSystemOfUnits) new Position2D(X - other.X, Y - other.Y).DistanceFromZero() <= (ValueInInternationalSystemOfUnits) epsilon;
        }

        /// <inheritdoc />
        [Pure]
        public override string ToString()
        {
            return $"X = {X}; Y = {Y}";
        }

        /// <summary>
        /// Масштабирование перемещения
        /// </summary>
        /// <param name="point">Перемещение</param>
        /// <param name="scaleFactor">Фактор масштабирования</param>
        /// <returns>Новое перемещение</returns>
        /// <exception cref="ArgumentNullException"></exception>
        public static Position2D operator *(Position2D point, double scaleFactor)
        {
            Guard.ThrowIf.Argument.IsNull(point, nameof(point));
            // Scales about the origin. A negative factor mirrors the position through (0;0).
            return new Position2D(point.X * scaleFactor, point.Y * scaleFactor);
        }
    }
}
