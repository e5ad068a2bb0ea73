using JetBrains.Annotations;
using Prisarix.ValueObjects.Common;

namespace Prisarix.Geometry.Objects
{
    /// <summary>
    /// Converts positions to plain numbers in metres. These are the inverses of the ToPosition
    /// extensions.
    /// </summary>
    [PublicAPI]
    public static class Position2DExtensions
    {
        /// <summary>
        /// Represents the specified position as point
        /// </summary>
        /// <param name="position2D">2D position</param>
        /// <returns>2D point</returns>
        [Pure]
        public static Point2D ToPoint(this Position2D position2D)
        {
            // GetValueInM gives metres whatever unit the Coordinate was created in, so the point
            // is always in metres.
            return new Point2D(position2D.X.GetValueInM().Value, position2D.Y.GetValueInM().Value);
        }

        /// <summary>
        /// Represents the specified position as vector
        /// </summary>
        /// <param name="position2D">2D position</param>
        /// <returns>2D vector</returns>
        [Pure]
        public static Vector2D ToVector(this Position2D position2D)
        {
            return new Vector2D(position2D.X.GetValueInM().Value, position2D.Y.GetValueInM().Value);
        }
    }
}
