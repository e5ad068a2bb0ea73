using System;
using System.Runtime.CompilerServices;
using JetBrains.Annotations;

namespace Prisarix.Geometry.Objects
{
    /// <summary>
    /// Точка в трехмерном пространстве.
    /// Абсолютно все расстояния указываются в метрах.
    /// </summary>
    [Serializable]
    [PublicAPI]
    public struct Point3D : IEquatable<Point3D>
    {
        /// <summary>
        /// Координата точки X
        /// </summary>
        public readonly double X;

        /// <summary>
        /// Координата точки Y
        /// </summary>
        public readonly double Y;

        /// <summary>
        /// Координата точки Z
        /// </summary>
        public readonly double Z;

        /// <summary>
        /// Начало координат, т.е. (0; 0; 0)
        /// </summary>
        public static Point3D Zero { get; } = new Point3D(0, 0, 0);

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="x">Координата точки X</param>
        /// <param name="y">Координата точки Y</param>
        /// <param name="z">Координата точки Z</param>
        public Point3D(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        /// <summary>
        /// Координата по оси
        /// </summary>
        /// <param name="axis">Ось</param>
        public double this[Axis axis]
        {
            get
            {
                switch (axis)
                {
                    case Axis.X:
                        return X;
                    case Axis.Y:
                        return Y;
                    case Axis.Z:
                        return Z;
                    default:
                        throw new ArgumentOutOfRangeException(nameof(axis), axis, null);
                }
            }
        }

        /// <inheritdoc />
        [Pure]
        public override bool Equals(object obj)
        {
            return obj is Point3D point && Equals(point);
        }

        /// <inheritdoc />
        [Pure]
        public override int GetHashCode()
        {
            // Exact bit values, matching Equals(Point3D); points equal only within a tolerance can
            // hash differently.
            unchecked
            {
                var hashCode = X.GetHashCode();
                hashCode = (hashCode * 397) ^ Y.GetHashCode();
                hashCode = (hashCode * 397) ^ Z.GetHashCode();
                return hashCode;
            }
        }

        /// <inheritdoc />
        [Pure]
        public bool Equals(Point3D other)
        {
            // Exact comparison with no tolerance. Use the epsilon overload for measured values.
            return X.Equals(other.X) && Y.Equals(other.Y) && Z.Equals(other.Z);
        }

        /// <summary>
        /// Указывает на равность текущей точки и другой точки с заданной точностью
        /// </summary>
        /// <param name="other">Другая точка</param>
        /// <param name="epsilon">Точность, с которой вычисляется равность</param>
        /// <returns>True - точки равны в пределах погрешности, иначе - false</returns>
        [Pure]
        public bool Equals(Point3D other, double epsilon)
        {
            return DistanceTo(other) <= epsilon;
        }

        /// <inheritdoc />
        [Pure]
        public override string ToString()
        {
            return $"X = {X}; Y = {Y}; Z = {Z}";
        }

        /// <summary>
        /// Расчетное расстояние до другой точки
        /// </summary>
        /// <param name="point">Точка, до которой производится расчет</param>
        /// <returns>Расстояние между точками</returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [Pure]
        public double DistanceTo(Point3D point)
        {
            return Math.Sqrt(DistanceTo2(point));
        }

        /// <summary>
        /// Расчетное расстояние в квадрате до другой точки
        /// </summary>
        /// <param name="point">Точка, до которой производится расчет</param>
        /// <returns>Квадрат расстояния между точками</returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [Pure]
        public double DistanceTo2(Point3D point)
        {
            double x = X - point.X;
            double y = Y - point.Y;
            double z = Z - point.Z;
            return x * x + y * y + z * z;
        }

        public static bool operator ==(Point3D first, Point3D second)
        {
            return first.Equals(second);
        }

        public static bool operator !=(Point3D first, Point3D second)
        {
            return !first.Equals(second);
        }

        /// <summary>
        /// The vector from <paramref name="second"/> to <paramref name="first"/>.
        /// </summary>
        public static Vector3D operator -(Point3D first, Point3D second)
        {
            return new Vector3D(first.X - second.X, first.Y - second.Y, first.Z - second.Z);
        }
    }
}
