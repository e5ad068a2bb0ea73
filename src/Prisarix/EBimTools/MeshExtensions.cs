/*
 * Builds a serializer mesh, passing each vertex through ToPosition3DFromMm and handing the faces
 * on as given. Vertex order is kept, so face indices still point to the same vertices.
 */
using Prisarix.EBimSerializer.Serialize;
using Prisarix.Graphic.EntityGraphics;
using System.Linq;
using Prisarix.EBimTools.Extensions;
using Mesh = Prisarix.EBimSerializer.Serialize.Mesh;

namespace Prisarix.EBimTools;

public static class MeshExtensions
{
    public static Mesh ToEBimMesh(this IMesh mesh)
    {
        Guard.ThrowIf.Argument.IsNull(mesh, nameof(mesh));
        return new Mesh(mesh.Verticies.Select(vertex => vertex.ToPosition3DFromMm()).ToList(), mesh.Faces);
    }
}
