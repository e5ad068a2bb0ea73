/*
 * Holds a 3D frame as an origin position and three axis vectors; the one-argument constructor uses
 * the unit X, Y and Z axes.
 */
using JetBrains.Annotations;

namespace Prisarix.Geometry.Objects
{
    [PublicAPI]
    public sealed class CoordinateSystem3D
    {
        public CoordinateSystem3D(
            Position3D position,
            Vector3D x,
            Vector3D y,
            Vector3D z
        )
        {
            Guard.ThrowIf.Argument.IsNull(position, nameof(position));

            Position = position;
            // The axis vectors are stored as given; nothing here checks that they are unit length
            // or mutually perpendicular.
            X = x;
            Y = y;
            Z = z;
        }

        public CoordinateSystem3D(
            Position3D position
        )
        {
            Guard.ThrowIf.Argument.IsNull(position, nameof(position));

            Position = position;
            X = Vector3D.XAxis;
            Y = Vector3D.YAxis;
            Z = Vector3D.ZAxis;
        }

        public Position3D Position { get; }

        public Vector3D X { get; }

        public Vector3D Y { get; }

        public Vector3D Z { get; }
    }
}
