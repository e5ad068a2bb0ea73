/*
 * Describes a plane by a point on it and a normal vector. The one-argument constructor puts that
 * point at Point3D.Zero, and the normal is stored without normalising.
 */
using JetBrains.Annotations;

namespace Prisarix.Geometry.Objects
{
    [PublicAPI]
    public sealed class Plane3D
    {
        public Plane3D(Vector3D normal) : this(
            Point3D.Zero,
            normal
        )
        {
        }

        public Plane3D(Point3D origin, Vector3D normal)
        {
            Origin = origin;
            Normal = normal;
        }

        public Point3D Origin { get; }

        public Vector3D Normal { get; }
    }
}
