/*
 * Holds a point as a radius plus inclination and azimuth angles, fixed at construction and
 * read-only afterwards, and turns it into a Cartesian vector on demand. Inclination is measured
 * from the +Z axis, and azimuth runs around that axis from +X in the XY plane.
 */
using System;
using JetBrains.Annotations;
using Prisarix.ValueObjects.Common;

namespace Prisarix.Geometry.Objects
{
    /// <summary>
    ///     Spherical coordinate
    /// </summary>
    [PublicAPI]
    public sealed class SphericalCoordinate
    {
        private readonly double _radius;
        private readonly Angle _inclination;
        private readonly Angle _azimuth;

        /// <summary>
        ///     Spherical coordinate
        /// </summary>
        /// <param name="radius">Radius</param>
        /// <param name="inclination">Inclination angle</param>
        /// <param name="azimuth">Azimuthal angle</param>
        public SphericalCoordinate(double radius, Angle inclination, Angle azimuth)
        {
            // The radius passes the guard before any field is assigned, so a rejected value leaves
            // no partly built object.
            Guard.ThrowIf.Argument.Negative(radius, nameof(radius));

            _radius = radius;
            _inclination = inclination;
            _azimuth = azimuth;
        }

        /// <summary>
        ///     Radius
        /// </summary>
        public double Radius
        {
            [Pure] get { return _radius; }
        }

        /// <summary>
        ///     Inclination
        /// </summary>
        public Angle Inclination
        {
            [Pure] get { return _inclination; }
        }

        /// <summary>
        ///     Azimuth
        /// </summary>
        public Angle Azimuth
        {
            [Pure] get { return _azimuth; }
        }

        /// <summary>
        ///     Convert to cartesian coordinate
        /// </summary>
        /// <returns>Cartesian coordinate</returns>
        [Pure]
        public Vector3D ToCartesianCoordinate()
        {
            // Example: radius 2, inclination 90°, azimuth 0° gives (2, 0, 0). With inclination 0,
            // x and y are both 0 and z equals the radius, whatever the azimuth.
            var x = Radius * Inclination.Sin * Azimuth.Cos;
            var y = Radius * Inclination.Sin * Azimuth.Sin;
            var z = Radius * Inclination.Cos;

            return new Vector3D(x, y, z);
        }
    }
}
