using JetBrains.Annotations;

namespace Prisarix.Geometry.Objects
{
    /// <summary>
    ///     Contains some extension methods for position in 3d space
    /// </summary>
    [PublicAPI]
    public static class Position3DExtensions
    {
        /// <summary>
        ///     Converts an instance of the <see cref="Position3D" /> class to the instance
        ///     of the <see cref="Point3D" /> classs
        /// </summary>
        /// <param name="position3D">Convertible data point</param>
        /// <returns>New instance</returns>
        [NotNull]
        [Pure]
        public static Point3D ToPoint(this Position3D position3D)
        {
            Guard.ThrowIf.Argument.IsNull(position3D, nameof(position3D));

            // Coordinates are reduced to their meter values and the unit is dropped, so the
            // point's numbers are always meters.
            return new Point3D(
                position3D.X.GetValueInM().Value,
                position3D.Y.GetValueInM().Value,
                position3D.Z.GetValueInM().Value);
        }

        /// <summary>
        ///     Converts an instance of the <see cref="Position3D" /> class to the instance
        ///     of the <see cref="Vector3D" /> classs
        /// </summary>
        /// <param name="position3D">Convertible data point</param>
        /// <returns>New instance</returns>
        [NotNull]
        [Pure]
        public static Vector3D ToVector(this Position3D position3D)
        {
            Guard.ThrowIf.Argument.IsNull(position3D, nameof(position3D));

            // Same meter conversion as ToPoint. DistanceTo relies on it, so distances are measured
            // in meters.
            return new Vector3D(
                position3D.X.GetValueInM().Value,
                position3D.Y.GetValueInM().Value,
                position3D.Z.GetValueInM().Value);
        }
    }
}
