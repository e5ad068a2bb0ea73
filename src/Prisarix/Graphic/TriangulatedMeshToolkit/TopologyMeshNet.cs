/*
 * Builds an adjacency net from a list of edges: each endpoint becomes a TopologyMeshVertex
 * positioned from the mesh vertex list and receives every edge that touches it. Only vertices used
 * by some edge are created. Walkers move through the net with GetNextVertex and take a fresh
 * marker from GetIteratorMarker for each walk.
 */
using System.Collections.Generic;
using Prisarix.Utils.Point3d;

namespace Prisarix.Graphic.TriangulatedMeshToolkit;

internal sealed class TopologyMeshNet
{
    public TopologyMeshNet(
        IReadOnlyList<TopologyMeshEdge> edges,
        IReadOnlyList<Point3d> meshVertices)
    {
        Guard.ThrowIf.Argument.IsNull(meshVertices);
        Guard.ThrowIf.Argument.IsNull(edges);
        _edges = edges;
        _meshVertices = meshVertices;
        BuildTopologyNet();
    }

    private void BuildTopologyNet()
    {
        _topologyVertices.Clear();
        foreach (var edge in _edges)
        {
            GetVertex(edge.FirstIndex).PushEdge(edge);
            GetVertex(edge.SecondIndex).PushEdge(edge);
        }
    }

    private TopologyMeshVertex GetVertex(int vertexId)
    {
        if (!_topologyVertices.TryGetValue(vertexId, out var vertex))
        {
            // The vertex id is used directly as an index into the mesh vertex list, so it must be
            // within that list's range.
            vertex = new TopologyMeshVertex(vertexId, _meshVertices[vertexId]);
            _topologyVertices.Add(vertexId, vertex);
        }

        return vertex;
    }

    public IEnumerable<TopologyMeshVertex> Vertices => _topologyVertices.Values;

    public TopologyMeshVertex GetNextVertex(TopologyMeshVertex thisVertex, TopologyMeshEdge edge)
    {
        var nextVertexId = edge.GetOtherVertexId(thisVertex.VertexId);
        return _topologyVertices[nextVertexId];
    }

    internal int GetIteratorMarker()
    {
        // Markers start at 1 and only grow, so a new walk never matches the default 0 or any
        // earlier walk's mark.
        _iteratorMarker++;
        return _iteratorMarker;
    }

    private readonly Dictionary<int, TopologyMeshVertex> _topologyVertices = new Dictionary<int, TopologyMeshVertex>();
    private readonly IReadOnlyList<TopologyMeshEdge> _edges;
    private readonly IReadOnlyList<Point3d> _meshVertices;
    private int _iteratorMarker;
}
