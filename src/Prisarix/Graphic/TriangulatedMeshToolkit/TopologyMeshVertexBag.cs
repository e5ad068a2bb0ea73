/*
 * Keeps a snapshot of the net's vertices for picking walk starts. GetFirstVertexWithEdges pops
 * vertices off the end while they have no edges left, then returns the last one that still has
 * edges without removing it, or null once the list is empty.
 */
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.Graphic.TriangulatedMeshToolkit;

internal sealed class TopologyMeshVertexBag
{
    public TopologyMeshVertexBag(TopologyMeshNet meshNet)
    {
        _meshVertices.AddRange(meshNet.Vertices);
    }

    public TopologyMeshVertex? GetFirstVertexWithEdges()
    {
        while (true)
        {
            var vertex = _meshVertices.LastOrDefault();
            if (vertex == null)
            {
                return null;
            }

            if (vertex.EdgeCount > 0)
            {
                return vertex;
            }

            _meshVertices.RemoveAt(_meshVertices.Count - 1);
        }
    }

    private readonly List<TopologyMeshVertex> _meshVertices = new List<TopologyMeshVertex>();
}
