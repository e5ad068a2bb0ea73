/*
 * Holds mesh data for serialization as a list of vertex points and a list of face integers. Both
 * are required, and each is converted to a List through ListConverter.
 */
using Prisarix.Geometry.Objects;
using System.Collections.Generic;

namespace Prisarix.EBimSerializer.Serialize.SerializableObjects
{
    public sealed class SerializableMesh
    {
        public SerializableMesh (IReadOnlyList<Point3D> vertices, IReadOnlyList<int> faces)
        {
            Guard.ThrowIf.Argument.IsNull (vertices, nameof (vertices));
            Guard.ThrowIf.Argument.IsNull (faces, nameof (faces));
            Vertices = ListConverter.ConvertFrom (vertices);
            Faces = ListConverter.ConvertFrom (faces);
        }

        public List<Point3D> Vertices { get; }
        public List<int> Faces { get; }
    }
}
