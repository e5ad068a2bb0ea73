/*
 * Holds the vertex points of one mesh face. The list must be non-empty, but any non-empty count is
 * accepted.
 */
using System.Collections.Generic;
using Prisarix.Geometry.Objects;

namespace Prisarix.RbimSerializer.Serializable
{
    public sealed class SerializableMeshTriangle
    {
        public SerializableMeshTriangle(List<Point3D> vertices)
        {
            Guard.ThrowIf.Argument.IsNullOrEmpty(vertices, nameof(vertices));

            Vertices = vertices;
        }

        public List<Point3D> Vertices { get; }
    }
}
