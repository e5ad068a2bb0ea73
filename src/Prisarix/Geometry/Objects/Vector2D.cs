using System;
using JetBrains.Annotations;
using Prisarix.Extensions;
using Prisarix.ValueObjects.Common;

namespace Prisarix.Geometry.Objects
{
    /// <summary>
    ///     The two-dimensional vector
    /// </summary>
    [PublicAPI]
    public struct Vector2D
    {
        /// <summary>
        /// Rescaling factor for Length when the squared length underflows to zero or overflows to
        /// infinity. It is about 1.34e155, which brings the scaled squares back into double range.
        /// </summary>
        private static readonly double MaxSqrt = Math.Sqrt(double.MaxValue) * 10;

        /// <summary>
        ///     Zero vector
        /// </summary>
        public static Vector2D Zero { get; } = new Vector2D(0, 0);

        /// <summary>
        ///     X axis basis vector
        /// </summary>
        public static Vector2D XAxis { get; } = new Vector2D(1, 0);

        /// <summary>
        ///     Y axis basis vector
        /// </summary>
        public static Vector2D YAxis { get; } = new Vector2D(0, 1);

        /// <summary>
        /// Largest absolute coordinate. It detects the zero vector and is the divisor for rescaling
        /// in GetNormalized.
        /// </summary>
        private double MaxAbsCoord => Math.Abs(Math.Max(Math.Abs(X), Math.Abs(Y)));

        /// <summary>
        ///     Initializes a new instance of the <see cref="Vector2D" /> struct.
        /// </summary>
        /// <param name="x">The x coordinate.</param>
        /// <param name="y">The y coordinate.</param>
        public Vector2D(double x, double y)
        {
            X = x;
            Y = y;
        }

        /// <summary>
        ///     Gets the x coordinate.
        /// </summary>
        /// <value>The x coordinate.</value>
        public double X { get; }

        /// <summary>
        ///     Gets the y coordinate.
        /// </summary>
        /// <value>The y coordinate.</value>
        public double Y { get; }

        /// <summary>
        ///     Угол между векторами
        /// </summary>
        /// <param name="other">
        ///     Вектор до которого нужно определить угол
        /// </param>
        /// <returns>
        ///     The <see cref="Angle" />.
        /// </returns>
        [Pure]
        public Angle AngleTo(Vector2D other)
        {
            var scalar = this * other;
            var cross = Math.Abs(X * other.Y - other.X * Y);
            // Atan2 of the absolute cross product and the dot product gives the unsigned angle in
            // [0, π] and stays accurate near 0 and π, where Acos loses precision. Example: (1, 0)
            // to (0, 1) gives π/2. A zero vector on either side gives 0.
            return Angle.FromRadians(Math.Atan2(cross, scalar));
        }

        /// <summary>
        ///     Gets vector length
        /// </summary>
        /// <returns>Vector length</returns>
        [Pure]
        public double Length()
        {
            // Exactly zero coordinates return early, so the rescaling branches below cannot
            // recurse without end.
            if (MaxAbsCoord.EqualsWithEpsilon(0, 0))
            {
                return 0.0;
            }

            var result = Math.Sqrt(this * this);

            // The squares underflowed; for example, X = 1e-200 squares to 0. Scaling up by MaxSqrt
            // first gives about 1.34e-45, whose square is representable, and the length is then
            // scaled back down.
            if (result.EqualsWithEpsilon(0, 0))
            {
                return (this*MaxSqrt).Length()/MaxSqrt;
            }

            // The squares overflowed; for example, X = 1e200. Dividing by MaxSqrt gives about
            // 7.5e44, whose square fits in a double.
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
        ///     Нормализует данный вектор
        /// </summary>
        /// <returns>
        ///     Нормализованный вектор
        /// </returns>
        [Pure]
        public Vector2D GetNormalized()
        {
            var length = Length();
            // The zero vector has no direction, so it throws DivideByZeroException.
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
            return new Vector2D(xResult, yResult);
        }

        /// <summary>
        ///     Rotate the specified angle.
        /// </summary>
        /// <param name="angle">
        ///     The angle.
        /// </param>
        /// <returns>
        ///     The <see cref="Vector2D" />.
        /// </returns>
        [Pure]
        public Vector2D GetRotated(Angle angle)
        {
            Guard.ThrowIf.Argument.IsNull(angle, nameof(angle));

            // Positive angles turn counter-clockwise, so (1, 0) rotated by 90° becomes (0, 1).
            var x = X*angle.Cos - Y*angle.Sin;
            var y = X*angle.Sin + Y*angle.Cos;
            return new Vector2D(x, y);
        }

        /// <summary>Determines whether the specified <see cref="Object" />, is equal to this instance.</summary>
        /// <param name="obj">The <see cref="Object" /> to compare with this instance.</param>
        /// <returns>
        ///     <c>true</c> if the specified <see cref="Object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        [Pure]
        public override bool Equals(object obj)
        {
            if (obj is Vector2D)
            {
                var vector2D = (Vector2D) obj;
                return Equals(vector2D);
            }
            return false;
        }

        /// <summary>
        ///     Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        ///     A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        [Pure]
        public override int GetHashCode()
        {
            unchecked
            {
                return (X.GetHashCode()*397) ^ Y.GetHashCode();
            }
        }

        /// <summary>
        ///     Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>
        ///     true if the current object is equal to the <paramref name="other" /> parameter; otherwise, false.
        /// </returns>
        [Pure]
        public bool Equals(Vector2D other)
        {
            // Exact comparison, consistent with GetHashCode, unlike the epsilon overload.
            if (X.Equals(other.X))
            {
                return Y.Equals(other.Y);
            }
            return false;
        }

        /// <summary>
        ///     Equals with epsilon
        /// </summary>
        /// <param name="other">Other vector</param>
        /// <param name="epsilon">Epsilon</param>
        [Pure]
        public bool Equals(Vector2D other, double epsilon)
        {
            // The tolerance applies to the length of the difference and is inclusive.
            return (this - other).Length() <= epsilon;
        }

        /// <summary>
        ///     Возвращает псевдоскалярное (векторное) произведение векторов
        /// </summary>
        /// <param name="other">Other vector</param>
        [Pure]
        public double CrossProduct(Vector2D other)
        {
            // Positive when other lies counter-clockwise from this vector: XAxis × YAxis = 1 and
            // YAxis × XAxis = -1. The absolute value is the area of the parallelogram the two
            // vectors span.
            return X * other.Y - other.X * Y;
        }

        /// <summary>Adds the specified vectors.</summary>
        /// <param name="vector1">The vector1.</param>
        /// <param name="vector2">The vector2.</param>
        /// <returns>
        ///     The <see cref="Vector2D" />.
        /// </returns>
        [NotNull]
        public static Vector2D operator +([NotNull] Vector2D vector1, [NotNull] Vector2D vector2)
        {
            return new Vector2D(vector1.X + vector2.X, vector1.Y + vector2.Y);
        }

        /// <summary>Subtracts the specified vector2.</summary>
        /// <param name="vector1">The vector1.</param>
        /// <param name="vector2">The vector2.</param>
        /// <returns>
        ///     The <see cref="Vector2D" />.
        /// </returns>
        [NotNull]
        public static Vector2D operator -([NotNull] Vector2D vector1, [NotNull] Vector2D vector2)
        {
            return new Vector2D(vector1.X - vector2.X, vector1.Y - vector2.Y);
        }

        /// <summary>Умножает вектор на скаляр.</summary>
        /// <param name="vector">Исходный вектор.</param>
        /// <param name="scaleFactor">Скаляр.</param>
        /// <returns>
        ///     Новый вектор.
        /// </returns>
        [NotNull]
        public static Vector2D operator *([NotNull] Vector2D vector, double scaleFactor)
        {
            return new Vector2D(vector.X * scaleFactor, vector.Y * scaleFactor);
        }

        /// <summary>
        ///     Returns scalar product of vectors
        /// </summary>
        /// <param name="vector1">First vector</param>
        /// <param name="vector2">Second vector</param>
        /// <returns>
        ///     Scalar product of vectors
        /// </returns>
        [Pure]
        public static double operator *([NotNull] Vector2D vector1, [NotNull] Vector2D vector2)
        {
            return vector1.X*vector2.X + vector1.Y*vector2.Y;
        }

        /// <summary>
        ///     Делит вектор на скаляр.
        /// </summary>
        /// <param name="point">Исходный вектор.</param>
        /// <param name="scale">Скаляр.</param>
        /// <returns>
        ///     Новый вектор.
        /// </returns>
        [NotNull]
        public static Vector2D operator /([NotNull] Vector2D point, double scale)
        {
            return new Vector2D(point.X / scale, point.Y / scale);
        }

        /// <summary>Возвращает противоположный вектор.</summary>
        /// <param name="vector">Исходный вектор.</param>
        /// <returns>
        ///     Противоположный вектор.
        /// </returns>
        [NotNull]
        public static Vector2D operator -([NotNull] Vector2D vector)
        {
            return vector * -1;
        }
    }
}
