using System.Collections.Generic;
using System.Numerics;
using JetBrains.Annotations;

namespace Prisarix.Common.ValueObjects.Geometry.Projection;

/// <summary>
/// Triangle mesh input: vertex positions, triangle vertex indices (three per triangle)
/// and the mesh id.
/// </summary>
/// <param name="Vertices">Vertex positions.</param>
/// <param name="Indices">Triangle vertex indices, three per triangle.</param>
/// <param name="Id">Mesh id.</param>
[PublicAPI]
public sealed record Mesh(IReadOnlyList<Vector3> Vertices, IReadOnlyList<int> Indices, int Id)
{
    /// <summary>
    /// Keeps the vertex and index lists as given, without copying them.
    /// </summary>
    public static Mesh FromMeshData(IMeshData meshData)
    {
        return new Mesh(meshData.Vertices, meshData.Indices, meshData.MeshId);
    }
};
