/*
 * A net vertex holding its attached edges and a walk marker. GetEdge returns the first attached
 * edge whose marker differs from the vertex's own; once a walk has set the vertex marker, that
 * means an edge not yet used in the walk.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Utils.Point3d;

namespace Prisarix.Graphic.TriangulatedMeshToolkit;

internal sealed class TopologyMeshVertex
{
    public TopologyMeshVertex(int vertexId, Point3d pos)
    {
        VertexId = vertexId;
        VertexPosition = pos;
    }

    private readonly List<TopologyMeshEdge> _edges = new List<TopologyMeshEdge>();

    public int EdgeCount
    {
        get { return _edges.Count; }
    }

    public void RemoveEdge(TopologyMeshEdge edge)
    {
        // Removes one occurrence by reference; an edge that is not attached is ignored.
        _edges.Remove(edge);
    }

    public void PushEdge(TopologyMeshEdge edge)
    {
        _edges.Add(edge);
    }

    public TopologyMeshEdge? GetEdge()
    {
       return _edges.FirstOrDefault(e => e.IteratorMarker != IteratorMarker);
    }

    public int VertexId { get; }
    public Point3d VertexPosition { get; }
    public int IteratorMarker { get; set; }
}
