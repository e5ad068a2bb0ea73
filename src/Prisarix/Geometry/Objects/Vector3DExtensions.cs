using JetBrains.Annotations;
using Prisarix.ValueObjects.Common;

namespace Prisarix.Geometry.Objects
{
    /// <summary>
    ///     Contains some extension methods for vector in 3d space
    /// </summary>
    [PublicAPI]
    public static class Vector3DExtensions
    {
        /// <summary>
        ///     Converts an instance of the <see cref="Vector3D" /> class to the instance
        ///     of the <see cref="Point3D" /> classs
        /// </summary>
        /// <param name="vector3D">
        ///     Convertible vector to point
        /// </param>
        /// <returns>
        ///     New instance of Point3D
        /// </returns>
        [NotNull]
        [Pure]
        public static Point3D ToPoint(this Vector3D vector3D)
        {
            // Copies the raw components. No unit is attached.
            return new Point3D(vector3D.X, vector3D.Y, vector3D.Z);
        }

        /// <summary>
        ///     Converts an instance of the <see cref="Vector3D" /> class to the instance
        ///     of the <see cref="Position3D" /> classs
        /// </summary>
        /// <param name="vector3D">
        ///     Convertible vector to position
        /// </param>
        /// <returns>
        ///     New instance of Position3D
        /// </returns>
        [NotNull]
        [Pure]
        public static Position3D ToPosition(this Vector3D vector3D)
        {
            // All three components are taken as meters, so vectors holding other units must be
            // converted first.
            return new Position3D(Coordinate.FromM(vector3D.X), Coordinate.FromM(vector3D.Y), Coordinate.FromM(vector3D.Z));
        }
    }
}
