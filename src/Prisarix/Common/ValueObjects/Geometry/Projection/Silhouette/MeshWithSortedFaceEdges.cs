/*
 * Pairs a mesh with its sorted face-edge list, built at construction and cancellable through the
 * token; disposing releases only the edge list, not the mesh.
 */
using System;
using System.Threading;

namespace Prisarix.Common.ValueObjects.Geometry.Projection.Silhouette;

/// <summary>
/// Siatka wraz z krawędziami
/// </summary>
internal readonly struct MeshWithSortedFaceEdges : IDisposable
{
    public MeshWithSortedFaceEdges(Mesh mesh, CancellationToken cancellationToken = default)
    {
        Mesh = mesh;
        Edges = new(mesh, cancellationToken);
    }

    public Mesh Mesh { get; }

    public SortedFaceEdges Edges { get; }

    public void Dispose()
    {
        Edges.Dispose();
    }
}
