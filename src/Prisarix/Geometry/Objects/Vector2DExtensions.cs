using JetBrains.Annotations;
using Prisarix.ValueObjects.Common;

namespace Prisarix.Geometry.Objects
{
    /// <summary>
    ///     Contains some extension methods for vector in 2d space
    /// </summary>
    [PublicAPI]
    public static class Vector2DExtensions
    {
        /// <summary>
        ///     Converts an instance of the <see cref="Vector2D" /> class to the instance
        ///     of the <see cref="Point2D" /> classs
        /// </summary>
        /// <param name="vector">Convertible data vector</param>
        /// <returns>New instance</returns>
        [NotNull]
        [Pure]
        public static Point2D ToPoint(this Vector2D vector)
        {
            // Copies the raw components. No unit is attached.
            return new Point2D(vector.X, vector.Y);
        }

        /// <summary>
        ///     Converts an instance of the <see cref="Vector2D" /> class to the instance
        ///     of the <see cref="Position2D" /> classs
        /// </summary>
        /// <param name="vector">Convertible data vector</param>
        /// <returns>New instance</returns>
        [NotNull]
        [Pure]
        public static Position2D ToPosition(this Vector2D vector)
        {
            // Both components are taken as meters, so vectors holding other units must be
            // converted first.
            return new Position2D(Coordinate.FromM(vector.X), Coordinate.FromM(vector.Y));
        }
    }
}
