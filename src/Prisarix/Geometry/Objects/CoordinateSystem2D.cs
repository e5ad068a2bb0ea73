/*
 * Holds a 2D frame as an origin position and two axis vectors; the one-argument constructor uses
 * the unit X and Y axes.
 */
using JetBrains.Annotations;

namespace Prisarix.Geometry.Objects
{
    [PublicAPI]
    public sealed class CoordinateSystem2D
    {
        public CoordinateSystem2D(
            Position2D position,
            Vector2D x,
            Vector2D y
        )
        {
            Guard.ThrowIf.Argument.IsNull(position, nameof(position));

            Position = position;
            // The axis vectors are stored as given; nothing here checks that they are unit length
            // or perpendicular.
            X = x;
            Y = y;
        }

        public CoordinateSystem2D(
            Position2D position
        )
        {
            Guard.ThrowIf.Argument.IsNull(position, nameof(position));

            Position = position;
            X = Vector2D.XAxis;
            Y = Vector2D.YAxis;
        }

        public Position2D Position { get; }

        public Vector2D X { get; }

        public Vector2D Y { get; }
    }
}
