using System;
using System.Runtime.CompilerServices;
using JetBrains.Annotations;
using Prisarix.ValueObjects.Common;

namespace Prisarix.Geometry.Objects
{
    /// <summary>
    /// Класс, описывающий точку на плоскости.
    /// Абсолютно все расстояния указываются в метрах.
    /// </summary>
    [PublicAPI]
    public struct Point2D : IEquatable<Point2D>
    {
        /// <summary>
        /// Координата точки Х
        /// </summary>
        public readonly double X;

        /// <summary>
        /// Координата точки Y
        /// </summary>
        public readonly double Y;

        /// <summary>
        /// Счетная точка, т.е. координаты (0; 0)
        /// </summary>
        public static Point2D Zero { get; } = new Point2D(0, 0);

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="x">Координата точки X</param>
        /// <param name="y">Координата точки Y</param>
        public Point2D(double x, double y)
        {
            X = x;
            Y = y;
        }

        /// <inheritdoc />
        [Pure]
        public override bool Equals(object obj)
        {
            if (obj is Point2D point)
            {
                return Equals(point);
            }

            return false;
        }

        /// <inheritdoc />
        [Pure]
        public override int GetHashCode()
        {
            // Combines the exact bit values of X and Y, matching Equals(Point2D). Points that are
            // equal only within a tolerance can hash differently, so hash-based collections keyed
            // by Point2D match exact coordinates only.
            return (X.GetHashCode() * 397) ^ Y.GetHashCode();
        }

        /// <inheritdoc />
        [Pure]
        public bool Equals(Point2D other)
        {
            // Exact comparison with no tolerance. Use the epsilon overload for measured values.
            return X.Equals(other.X) && Y.Equals(other.Y);
        }

        /// <summary>
        /// Указывает на равность текущей точки и другой точки с заданной точностью
        /// </summary>
        /// <param name="other">Другая точка</param>
        /// <param name="epsilon">Точность, с которой вычисляется равность</param>
        /// <returns>True - точки равны в пределах погрешности, иначе - false</returns>
        [Pure]
        public bool Equals(Point2D other, double epsilon)
        {
            // Euclidean distance compared inclusively. With epsilon 0, only exactly equal points
            // match. A negative epsilon never matches, and a NaN coordinate always gives false.
            return (this.ToVector() - other.ToVector()).Length() <= epsilon;
        }

        /// <inheritdoc />
        [Pure]
        public override string ToString()
        {
            return $"X = {X}; Y = {Y}";
        }

        /// <summary>
        /// Расчетное расстояние до другой точки
        /// </summary>
        /// <param name="point">Точка, до которой производится расчет</param>
        /// <returns>Расстояние между точками</returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [Pure]
        public double DistanceTo(Point2D point)
        {
            // Prefer DistanceTo2 when only comparing distances, since the square root does not
            // change their order.
            return Math.Sqrt(DistanceTo2(point));
        }

        /// <summary>
        /// Расчетное расстояние в квадрате до другой точки
        /// </summary>
        /// <param name="point">Точка, до которой производится расчет</param>
        /// <returns>Расстояние между точками</returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [Pure]
        public double DistanceTo2(Point2D point)
        {
            double x = X - point.X;
            double y = Y - point.Y;
            // Result is in square metres. Example: from (0;0) to (3;4) gives 9 + 16 = 25, and
            // DistanceTo then gives 5.
            return x * x + y * y;
        }

        /// <summary>
        /// Метод, вычисляющий направление другой точки по отношению к этой.
        /// Может использоваться для вычисления текущего рысканья.
        /// </summary>
        /// <param name="other">Точка, на которую находиться данная точка</param>
        /// <returns>Направление другой точке</returns>
        [Pure]
        public Angle AngleOfRotationTo(Point2D other)
        {
            double dx = other.X - X;
            // Atan2 returns (-π; π], measured counter-clockwise from the positive X axis. For the
            // same point it returns 0.
            double angle = Math.Atan2(other.Y - Y, dx);
            // Shifts negative angles into [0; 2π). Example: a point straight below has Atan2 =
            // -π/2, which becomes 3π/2.
            angle = angle < 0 ? Math.PI * 2 + angle : angle;
            return Angle.FromRadians(angle);
        }

        /// <summary>
        /// Сложение точки и вектора
        /// </summary>
        /// <param name="point">Точка</param>
        /// <param name="vector">Вектор</param>
        /// <returns>Новая точка</returns>
        public static Point2D operator +(Point2D point, Vector2D vector)
        {
            return new Point2D(point.X + vector.X, point.Y + vector.Y);
        }

        /// <summary>
        /// Сложение точек
        /// </summary>
        /// <param name="first">Первая точка</param>
        /// <param name="second">Вторая точка</param>
        /// <returns>Новая точка</returns>
        public static Point2D operator +(Point2D first, Point2D second)
        {
            // The second point is used as an offset from the origin.
            return new Point2D(first.X + second.X, first.Y + second.Y);
        }

        /// <summary>
        /// Вычитание из точки вектора
        /// </summary>
        /// <param name="point">Точка</param>
        /// <param name="vector">Вектор</param>
        /// <returns>Новая точка</returns>
        public static Point2D operator -(Point2D point, Vector2D vector)
        {
            return new Point2D(point.X - vector.X, point.Y - vector.Y);
        }

        /// <summary>
        /// Вычитание точек
        /// </summary>
        /// <param name="first">Первая точка</param>
        /// <param name="second">Вторая точка</param>
        /// <returns>Новая точка</returns>
        public static Point2D operator -(Point2D first, Point2D second)
        {
            // The difference of two points is returned as a Point2D, not as a Vector2D.
            return new Point2D(first.X - second.X, first.Y - second.Y);
        }

        /// <summary>
        /// Масштабирование точки
        /// </summary>
        /// <param name="point">Точка</param>
        /// <param name="scaleFactor">Фактор масштабирования</param>
        /// <returns>Новая точка</returns>
        public static Point2D operator *(Point2D point, double scaleFactor)
        {
            // Scales about the origin (0;0), not about any other point. A negative factor also
            // mirrors through the origin.
            return new Point2D(point.X * scaleFactor, point.Y * scaleFactor);
        }
    }
}
