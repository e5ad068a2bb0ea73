using System;
using JetBrains.Annotations;
using Prisarix.ValueObjects.Common;

namespace Prisarix.Geometry.Objects
{
    /// <summary>
    ///     Position in 3D space
    /// </summary>
    [Serializable]
    [PublicAPI]
    public sealed class Position3D : IEquatable<Position3D>
    {
        /// <summary>
        ///     Zero position in 3d space
        /// </summary>
        [NotNull]
        public static Position3D Zero { get; } = new Position3D(Coordinate.FromM(0.0), Coordinate.FromM(0.0), Coordinate.FromM(0.0));

        /// <summary>
        ///     Initializes a new instance of the <see cref="Position3D" /> class.
        /// </summary>
        /// <param name="x">
        ///     The x coordinate
        /// </param>
        /// <param name="y">
        ///     The y coordinate
        /// </param>
        /// <param name="z">
        ///     The z coordinate
        /// </param>
        public Position3D([NotNull] Coordinate x, [NotNull] Coordinate y, [NotNull] Coordinate z)
        {
            // Every coordinate must be non-null. After these guards, the members below read X, Y
            // and Z with no further checks.
            Guard.ThrowIf.Argument.IsNull(x, nameof(x));
            Guard.ThrowIf.Argument.IsNull(y, nameof(y));
            Guard.ThrowIf.Argument.IsNull(z, nameof(z));

            X = x;
            Y = y;
            Z = z;
        }

        /// <summary>
        ///     The x coordinate
        /// </summary>
        [NotNull]
        public Coordinate X { get; }

        /// <summary>
        ///     The y coordinate
        /// </summary>
        [NotNull]
        public Coordinate Y { get; }

        /// <summary>
        ///     The z coordinate
        /// </summary>
        [NotNull]
        public Coordinate Z { get; }

        /// <summary>
        ///     Returns distance from coordinate system zero (<see cref="Zero" />)
        /// </summary>
        /// <returns>
        ///     Distance from coordinate system zero (<see cref="Zero" />)
        /// </returns>
        [Pure]
        public Distance DistanceFromZero()
        {
            // Goes through DistanceTo, so the result is the straight-line distance worked out from
            // meter values.
            return DistanceTo(Position3D.Zero);
        }

        /// <summary>
        ///     Distance to position
        /// </summary>
        /// <param name="other">
        ///     Other position
        /// </param>
        /// <returns>
        ///     Distance to other position
        /// </returns>
        /// <exception cref="ArgumentNullException">
        ///     If other is null
        /// </exception>
        [Pure]
        public Distance DistanceTo([NotNull] Position3D other)
        {
            Guard.ThrowIf.Argument.IsNull(other, nameof(other));

            // Both positions are reduced to meter values before subtracting, however each
            // coordinate was created.
            return Distance.FromM((this.ToVector() - other.ToVector()).Length());
        }

        /// <summary>
        ///     Transforms the coordinates of the point from the current system to the new coordinate system
        /// </summary>
        /// <param name="coordinateSystem">
        ///     New coordinate system
        /// </param>
        /// <returns>
        ///     New transformed to the new coordinate system point
        /// </returns>
        [NotNull]
        public Position3D ToNewCoordinateSystem([NotNull] CoordinateSystem3D coordinateSystem)
        {
            Guard.ThrowIf.Argument.IsNull(coordinateSystem, nameof(coordinateSystem));

            // Each input coordinate weights the matching axis of coordinateSystem, and the
            // system's Position is added afterwards. Example: with unit axes and Position (1, 0,
            // 0) m, the position (2, 3, 4) m becomes (3, 3, 4) m.
            var newXCoordinate = X * coordinateSystem.X.X + 
                                 Y * coordinateSystem.Y.X + 
                                 Z * coordinateSystem.Z.X;
            var newYCoordinate = X * coordinateSystem.X.Y + 
                                 Y * coordinateSystem.Y.Y + 
                                 Z * coordinateSystem.Z.Y;
            var newZCoordinate = X * coordinateSystem.X.Z + 
                                 Y * coordinateSystem.Y.Z + 
                                 Z * coordinateSystem.Z.Z;

            return new Position3D(newXCoordinate, newYCoordinate, newZCoordinate) + coordinateSystem.Position;
        }

        /// <summary>
        ///     Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">
        /// The object to compare with the current object. 
        /// </param>
        [Pure]
        public override bool Equals(object obj)
        {
            return obj is Position3D other && Equals(other);
        }

        /// <summary>
        ///     Determines whether the specified <see cref="Position3D" /> is equal to the current <see cref="Position3D" />.
        /// </summary>
        /// <param name="other">
        ///     Other position for comparison
        /// </param>
        [Pure]
        public bool Equals(Position3D other)
        {
            // Exact comparison of each coordinate through its ValueInInternationalSystemOfUnits
            // form. Computed positions rarely match exactly after rounding, so use the epsilon
            // overload for them.
            return other != null &&
                   ((ValueInInternationalSystemOfUnits) X).Equals(other.X) && 
                   ((ValueInInternationalSystemOfUnits) Y).Equals(other.Y) && 
                   ((ValueInInternationalSystemOfUnits) Z).Equals(other.Z);
        }

        /// <summary>
        ///     Определяет равны ли позиции на основании указанной точности
        /// </summary>
        /// <param name="other">
        ///     Позиция для сравнения
        /// </param>
        /// <param name="epsilon">
        ///     Бесконечно малая для сравнения
        /// </param>
        [Pure]
        public bool Equals([NotNull] Position3D other, [NotNull] Distance epsilon)
        {
            Guard.ThrowIf.Argument.IsNull(other, nameof(other));
            Guard.ThrowIf.Argument.IsNull(epsilon, nameof(epsilon));

            // The tolerance applies to the Euclidean distance and is inclusive. Example: (0, 0, 0)
            // and (3, 4, 0) m count as equal with an epsilon of 5 m.
            return DistanceTo(other) <= epsilon ;
        }

        /// <summary>
        ///     Returns the hash code for this instance.
        /// </summary>
        [Pure]
        public override int GetHashCode()
        {
            unchecked
            {
                // Hashes the Coordinate objects themselves and must stay consistent with the exact
                // Equals. The epsilon overload is not reflected here, so it cannot drive hashed
                // lookups.
                var hashCode = X.GetHashCode();
                hashCode = (hashCode * 397) ^ Y.GetHashCode();
                hashCode = (hashCode * 397) ^ Z.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        ///     Converts the position to string
        /// </summary>
        [Pure]
        public override string ToString()
        {
            return $"X = {X}; Y = {Y}; Z = {Z}";
        }

        /// <summary>
        ///     Multiply on scale
        /// </summary>
        /// <param name="point">Multiplicable point</param>
        /// <param name="scale">Scale</param>
        /// <returns>New instance</returns>
        [NotNull]
        public static Position3D operator *([NotNull] Position3D point, double scale)
        {
            Guard.ThrowIf.Argument.IsNull(point, nameof(point));

            // Scales all three coordinates by the same factor. A negative scale mirrors the
            // position through Zero.
            return new Position3D(point.X * scale, point.Y * scale, point.Z * scale);
        }

        /// <summary>
        ///     Minus
        /// </summary>
        /// <param name="left">Уменьшаемый элемент</param>
        /// <param name="right">Вычитаемый элемент</param>
        /// <returns>New instance</returns>
        [NotNull]
        public static Position3D operator -([NotNull] Position3D left, [NotNull] Position3D right)
        {
            return new Position3D(left.X - right.X, left.Y - right.Y, left.Z - right.Z);
        }

        /// <summary>
        ///     Summary
        /// </summary>
        /// <param name="left">Первое слогаемое</param>
        /// <param name="right">Второе слогаемое</param>
        /// <returns>New instance</returns>
        [NotNull]
        public static Position3D operator +([NotNull] Position3D left, [NotNull] Position3D right)
        {
            return new Position3D(left.X + right.X, left.Y + right.Y, left.Z + right.Z);
        }
    }
}
