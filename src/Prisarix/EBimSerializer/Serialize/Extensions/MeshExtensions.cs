/*
 * Converts meshes in both directions. Every vertex is converted in list order, and the faces list
 * is handed over unchanged.
 */
using Prisarix.EBimSerializer.Serialize.SerializableObjects;
using Prisarix.Geometry.Objects;
using System.Linq;

namespace Prisarix.EBimSerializer.Serialize.Extensions
{
    public static class MeshExtensions
    {
        public static Mesh ToMesh (this SerializableMesh serializableMesh)
        {
            Guard.ThrowIf.Argument.IsNull (serializableMesh, nameof (serializableMesh));
            // The converted vertices are wrapped with AsReadOnly before they reach the Mesh
            // constructor.
            return new Mesh (serializableMesh.Vertices.Select (vertex => vertex.ToPosition ()).ToList ().AsReadOnly (), serializableMesh.Faces);
        }

        public static SerializableMesh ToSerializableMesh (this Mesh mesh)
        {
            Guard.ThrowIf.Argument.IsNull (mesh, nameof (mesh));
            return new SerializableMesh (mesh.Vertices.Select (vertex => vertex.ToPoint ()).ToList ().AsReadOnly (), mesh.Faces);
        }
    }
}
