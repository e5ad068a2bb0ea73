using System;
using JetBrains.Annotations;
using Prisarix.Extensions;
using Prisarix.ValueObjects.Common;

namespace Prisarix.Geometry.Objects
{
    /// <summary>
    ///     Три мерный вектор
    /// </summary>
    [PublicAPI]
    public struct Vector3D : IEquatable<Vector3D>
    {
        /// <summary>
        /// Rescaling factor for Length when the squared length underflows or overflows. It is about
        /// 1.34e155.
        /// </summary>
        private static readonly double MaxSqrt = Math.Sqrt(double.MaxValue) * 10;

        private double MaxAbsCoord => Math.Abs(Math.Max(Math.Max(Math.Abs(X), Math.Abs(Y)), Math.Abs(Z)));

        /// <summary>
        ///     Zero vector
        /// </summary>
        [NotNull]
        public static Vector3D Zero { get; } = new Vector3D(0, 0, 0);

        /// <summary>
        ///     X axis basis vector
        /// </summary>
        [NotNull]
        public static Vector3D XAxis { get; } = new Vector3D(1, 0, 0);

        /// <summary>
        ///     Y axis basis vector
        /// </summary>
        [NotNull]
        public static Vector3D YAxis { get; } = new Vector3D(0, 1, 0);

        /// <summary>
        ///     Z axis basis vector
        /// </summary>
        [NotNull]
        public static Vector3D ZAxis { get; } = new Vector3D(0, 0, 1);

        /// <summary>Инициализирует новый экземпляр класса <see cref="Vector3D" /> .</summary>
        /// <param name="x">Координата по X.</param>
        /// <param name="y">Координата по Y.</param>
        /// <param name="z">Координата по Z.</param>
        public Vector3D(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        /// <summary>
        ///     Координата по X.
        /// </summary>
        public double X { get; }

        /// <summary>
        ///     Координата по Y.
        /// </summary>
        public double Y { get; }

        /// <summary>
        ///     Координата по Z.
        /// </summary>
        public double Z { get; }

        /// <summary>
        ///     Длина вектора
        /// </summary>
        /// <returns>
        ///     Длина вектора
        /// </returns>
        // ReSharper disable once UnusedMember.Global
        public double Length()
        {
            // Exactly zero coordinates return early, so the rescaling branches cannot recurse
            // without end.
            if (MaxAbsCoord.EqualsWithEpsilon(0, 0))
            {
                return 0.0;
            }

            var result = Math.Sqrt(this * this);

            // Underflow case; for example, 1e-200 squares to 0. Scale up, measure, then scale back
            // down.
            if (result.EqualsWithEpsilon(0, 0))
            {
                return (this*MaxSqrt).Length()/MaxSqrt;
            }

            // Overflow case; for example, 1e200 squares to infinity. Scale down, measure, then
            // scale back up.
            if (double.IsInfinity(result))
            {
                if (double.IsInfinity(MaxAbsCoord))
                {
                    return double.PositiveInfinity;
                }

                return (this/MaxSqrt).Length()*MaxSqrt;
            }

            return result;
        }

        /// <summary>
        ///     Вычисляет квадрат длины вектора
        /// </summary>
        /// <returns>
        ///     Квадрат длины вектора
        /// </returns>
        public double Length2()
        {
            // No rescaling here, unlike Length. Coordinates beyond about 1.34e154 overflow to
            // infinity, and tiny ones underflow to 0.
            return this * this;
        }

        /// <summary>
        ///     Является ли нулевым вектор
        /// </summary>
        public bool IsZero => Length().IsZero(1e-5);

        /// <summary>
        ///     Угол между векторами
        /// </summary>
        /// <param name="vector">
        ///     Вектор до которого нужно определить угол
        /// </param>
        /// <returns>
        ///     The <see cref="Angle" />.
        /// </returns>
        // ReSharper disable once UnusedMember.Global
        [Pure]
        public Angle AngleTo(Vector3D vector)
        {
            // Acos of the clamped cosine, so the angle is in [0, π]. A zero vector on either side
            // yields 0.
            return Angle.FromRadians(Math.Acos(AngleToCos(vector)));
        }

        /// <summary>Возвращает косинус угла между векторами</summary>
        /// <param name="vector">
        ///     The vector.
        /// </param>
        /// <returns>
        ///     The <see cref="double" />.
        /// </returns>
        // ReSharper disable once UnusedMember.Global
        [Pure]
        public double AngleToCos(Vector3D vector)
        {
            // Vectors shorter than 1e-5 count as zero and report a cosine of 1, meaning an angle
            // of 0, instead of dividing by a near-zero length.
            if (IsZero || vector.IsZero)
            {
                return 1.0;
            }
            var result = this * vector / (Length() * vector.Length());
            // Rounding can push the ratio slightly past ±1, which would make Math.Acos return NaN.
            // The magnitude is clamped to 1 and the sign is kept.
            result = Math.Sign(result) * Math.Min(1d, Math.Abs(result));
            return result;
        }

        /// <summary>Возвращает векторное произведение векторов.</summary>
        /// <param name="vector">Второй вектор.</param>
        /// <returns>
        ///     Векторное произведение векторов.
        /// </returns>
        [Pure]
        public Vector3D CrossProduct([NotNull] Vector3D vector)
        {
            // Right-handed: XAxis × YAxis = ZAxis and YAxis × XAxis = -ZAxis. The length is twice
            // the area of the triangle the two vectors span.
            return new Vector3D(Y * vector.Z - Z * vector.Y,
                                Z * vector.X - X * vector.Z,
                                X * vector.Y - Y * vector.X);
        }

        /// <summary>
        ///     Нормализует данный вектор
        /// </summary>
        /// <returns>
        ///     Нормализованный вектор
        /// </returns>
        // ReSharper disable once UnusedMember.Global
        [Pure]
        public Vector3D GetNormalized()
        {
            var length = Length();
            // Only an exactly zero length throws. Vectors that IsZero treats as zero are still
            // normalized here.
            if (length.EqualsWithEpsilon(0, 0))
            {
                throw new DivideByZeroException(nameof(length));
            }

            if (double.IsInfinity(length))
            {
                // Dividing by the largest coordinate magnitude brings every coordinate into [-1,
                // 1] before retrying.
                return (this/MaxAbsCoord).GetNormalized();
            }

            var xResult = X/length;
            var yResult = Y/length;
            var zResult = Z/length;
            return new Vector3D(xResult, yResult, zResult);
        }

        /// <summary>
        ///     Вращает вектор вокруг орта на указанный угол
        /// </summary>
        /// <param name="axis">Орт</param>
        /// <param name="angle">Угол поворота</param>
        /// <returns>Повернутый вектор</returns>
        [Pure]
        public Vector3D Rotate([NotNull] Vector3D axis, [NotNull] Angle angle)
        {
            Guard.ThrowIf.Argument.IsNull(angle, nameof(angle));

            // A unit quaternion for a rotation by θ uses the half angle: (axis·sin(θ/2),
            // cos(θ/2)).
            var angleInRadians = angle.GetValueInRadians().Value * 0.5;
            var angleSin = Math.Sin(angleInRadians);
            // The axis is normalized so the quaternion has unit length. A zero axis throws
            // DivideByZeroException.
            var qVector = axis.GetNormalized();
            var qX = qVector.X * angleSin;
            var qY = qVector.Y * angleSin;
            var qZ = qVector.Z * angleSin;
            var qW = Math.Cos(angleInRadians);

            // Rotation matrix of the quaternion applied to this vector. Example: XAxis rotated 90°
            // about ZAxis gives qZ = qW ≈ 0.7071 and the result (0, 1, 0), which is
            // counter-clockwise viewed from +Z.
            var x = X*(1 - 2*qY*qY - 2*qZ*qZ) + Y*(2*qX*qY - 2*qZ*qW) + Z*(2*qX*qZ + 2*qY*qW);
            var y = X*(2*qX*qY + 2*qZ*qW) + Y*(1 - 2*qX*qX - 2*qZ*qZ) + Z*(2*qY*qZ - 2*qX*qW);
            var z = X*(2*qX*qZ - 2*qY*qW) + Y*(2*qY*qZ + 2*qX*qW) + Z*(1 - 2*qX*qX - 2*qY*qY);

            return new Vector3D(x, y, z);
        }

        /// <summary>
        ///     Returns the projection of the vector on the normal to the plane
        /// </summary>
        /// <param name="normal">
        ///     Normalized normal to the plane
        /// </param>
        /// <returns>
        ///     Projection of the vector on the normal to the plane
        /// </returns>
        public Vector3D GetProjectionByNormal([NotNull] Vector3D normal)
        {
            // Removes the component along normal; normal must be unit length for the result to lie
            // in the plane. Example: (1, 2, 3) with ZAxis gives (1, 2, 0). A vector whose cross
            // product with normal is exactly zero returns Zero directly.
            return this.CrossProduct(normal).Equals(Zero) 
                ? Zero 
                : this - (this * normal)*normal;
        }

        /// <summary>
        ///     Return true if vector is codirectional with other
        /// </summary>
        /// <param name="vectorTwo">
        ///     Two vector
        /// </param>
        public bool IsCodirectional([NotNull] Vector3D vectorTwo)
        {
            // Vectors shorter than 1e-5 have no direction and are never codirectional, not even
            // with each other.
            if (IsZero)
            {
                return false;
            }
            if (vectorTwo.IsZero)
            {
                return false;
            }
            // The 1e-5 limit on the cross product is absolute. Long vectors therefore pass only at
            // very small angles, and short vectors at wider ones.
            if (!CrossProduct(vectorTwo).IsZero)
            {
                return false;
            }

            // Parallel but opposite vectors have a negative dot product and are rejected here.
            return this * vectorTwo > 0;
        }

        /// <summary>
        ///     Определяет совпадают ли данные векторы
        /// </summary>
        /// <param name="obj">
        ///     Вектор для сравнения
        /// </param>
        /// <returns>
        ///     Совпадают ли векторы
        /// </returns>
        [Pure]
        public override bool Equals(object obj)
        {
            if (obj is Vector3D)
            {
                return Equals((Vector3D) obj);
            }

            return false;
        }

        /// <summary>
        ///     Определяет совпадают ли данные векторы
        /// </summary>
        /// <param name="other">Вектор для сравнения</param>
        /// <returns>
        ///     Совпадают ли векторы
        /// </returns>
        [Pure]
        public bool Equals(Vector3D other)
        {
            // Exact comparison, consistent with GetHashCode, unlike the epsilon overload.
            if (X.Equals(other.X))
            {
                if (Y.Equals(other.Y))
                {
                    return Z.Equals(other.Z);
                }
            }

            return false;
        }

        /// <summary>
        ///     Определяет совпадают ли данные векторы с погрешностью указанной в epsilon
        /// </summary>
        /// <param name="other">Вектор для сравнения</param>
        /// <param name="epsilon">Погрешность сравнения</param>
        /// <returns>
        ///     Совпадают ли векторы
        /// </returns>
        [Pure]
        public bool Equals(Vector3D other, double epsilon)
        {
            // The tolerance applies to the length of the difference and is inclusive.
            return (this - other).Length() <= epsilon;
        }

        /// <summary>
        ///     Получает хэш код
        /// </summary>
        /// <returns>
        ///     Хэш код
        /// </returns>
        [Pure]
        public override int GetHashCode()
        {
            unchecked
            {
                var result = X.GetHashCode();
                result = (result * 397) ^ Y.GetHashCode();
                result = (result * 397) ^ Z.GetHashCode();
                return result;
            }
        }

        /// <summary>
        ///     Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        ///     A string that represents the current object.
        /// </returns>
        [Pure]
        public override string ToString()
        {
            return $"X = {X}; Y = {Y}; Z = {Z}";
        }

        /// <summary>Возвращает разницу векторов.</summary>
        /// <param name="point1">Уменьшаемое.</param>
        /// <param name="point2">Вычитаемое.</param>
        /// <returns>
        ///     Разница векторов.
        /// </returns>
        [NotNull]
        public static Vector3D operator -([NotNull] Vector3D point1, [NotNull] Vector3D point2)
        {
            return new Vector3D(point1.X - point2.X, point1.Y - point2.Y, point1.Z - point2.Z);
        }

        /// <summary>Возвращает сумму векторов.</summary>
        /// <param name="point1">Первый вектор.</param>
        /// <param name="point2">Второй вектор.</param>
        /// <returns>
        ///     Сумма векторов.
        /// </returns>
        [NotNull]
        public static Vector3D operator +([NotNull] Vector3D point1, [NotNull] Vector3D point2)
        {
            return new Vector3D(point1.X + point2.X, point1.Y + point2.Y, point1.Z + point2.Z);
        }

        /// <summary>
        ///     Возвращает скалярное произведение векторов
        /// </summary>
        /// <param name="point1">
        ///     Первый вектор
        /// </param>
        /// <param name="point2">
        ///     Второй вектор
        /// </param>
        /// <returns>
        ///     Скалярное произведение векторов
        /// </returns>
        [Pure]
        public static double operator *([NotNull] Vector3D point1, [NotNull] Vector3D point2)
        {
            return (point1.X * point2.X) + (point1.Y * point2.Y) + (point1.Z * point2.Z);
        }

        /// <summary>
        ///     Возвращает умножение вектора на число
        /// </summary>
        /// <param name="k">
        ///     Число
        /// </param>
        /// <param name="vector">
        ///     Вектор
        /// </param>
        /// <returns>
        ///     Умножение вектора на число
        /// </returns>
        [Pure]
        [NotNull]
        public static Vector3D operator *(double k, [NotNull] Vector3D vector)
        {
            return new Vector3D(vector.X * k, vector.Y * k, vector.Z * k);
        }

        /// <summary>
        ///     Умножает вектор на скаляр.
        /// </summary>
        /// <param name="point">Исходный вектор.</param>
        /// <param name="scale">Скаляр.</param>
        /// <returns>
        ///     Новый вектор.
        /// </returns>
        [NotNull]
        [Pure]
        public static Vector3D operator *(Vector3D point, double scale)
        {
            return new Vector3D(point.X*scale, point.Y*scale, point.Z*scale);
        }

        /// <summary>
        ///     Divides the specified point by the value scale.
        /// </summary>
        /// <param name="point">
        ///     The point.
        /// </param>
        /// <param name="scale">
        ///     The scale.
        /// </param>
        /// <returns>
        ///     Деление вектора на число scale
        /// </returns>
        [Pure]
        [NotNull]
        public static Vector3D operator /([NotNull] Vector3D point, double scale)
        {
            return new Vector3D(point.X / scale, point.Y / scale, point.Z / scale);
        }

        /// <summary>Возвращает противоположный вектор.</summary>
        /// <param name="vector">Исходный вектор.</param>
        /// <returns>
        ///     Противоположный вектор.
        /// </returns>
        [Pure]
        [NotNull]
        public static Vector3D operator -([NotNull] Vector3D vector)
        {
            // Goes through operator *(double, Vector3D).
            return -1 * vector;
        }
    }
}
