/*
 * Turns the border edges of a mesh, as seen for a plane, into polylines. Every read of
 * BordersPolylines builds a fresh TopologyMeshNet, and the vertex bag hands out start vertices
 * until no vertex keeps an edge. From each start the code walks along edges not yet used in that
 * walk. The edges it traverses are then removed from the net as a polyline is emitted, and this
 * shrinking of the net is what ends the loop.
 */
using System.Collections.Generic;
using Prisarix.Graphic.Geometry;
using Prisarix.Graphic.TriangulatedMesh;
using Prisarix.Utils.Geometry3d;

namespace Prisarix.Graphic.TriangulatedMeshToolkit;

public sealed class BorderPolylinesFromTriangulatedMesh
{
    public BorderPolylinesFromTriangulatedMesh(
        TriangulatedMesh3D mesh3D,
        Plane3D plane)
    {
        Guard.ThrowIf.Argument.IsNull(mesh3D);

        _mesh3D = mesh3D;
        _plane = plane;
    }

    public IReadOnlyList<Polyline3d> BordersPolylines
    {
        get
        {
            var polylinesList = new List<Polyline3d>();
            var topologyNet = new TopologyMeshNet(new VisibleBorderEdgesInTriangulatedMesh(_mesh3D, _plane).BorderEdges,
                _mesh3D.Vertices);
            var vertexBag = new TopologyMeshVertexBag(topologyNet);

            TopologyMeshPolyline? newPolyline;
            do
            {
                newPolyline = GetNextPolyline(topologyNet, vertexBag);
                if (newPolyline != null)
                {
                    polylinesList.Add(newPolyline.ToPolyline3d());
                }
            }
            while (newPolyline != null);

            return polylinesList;
        }
    }

    private TopologyMeshPolyline? GetNextPolyline(
        TopologyMeshNet topologyNet,
        TopologyMeshVertexBag vertexBag)
    {
        var firstVertex = vertexBag.GetFirstVertexWithEdges();
        return firstVertex == null ? null : BuildPolylineFromVertex(topologyNet, firstVertex);
    }

    private TopologyMeshPolyline BuildPolylineFromVertex(TopologyMeshNet topologyNet, TopologyMeshVertex vertex)
    {
        // A new marker for each walk makes marks left by earlier walks count as unvisited, so no
        // reset is needed.
        var iteratorMarker = topologyNet.GetIteratorMarker();

        var beginVertex = vertex;
        var pathList = new List<IteratorPathEdge>();
        while (beginVertex.IteratorMarker != iteratorMarker)
        {
            beginVertex.IteratorMarker = iteratorMarker;
            var edge = beginVertex.GetEdge();
            // No edge unused in this walk is left at this vertex, so the path ends here as an open
            // end.
            if (edge == null)
            {
                break;
            }

            edge.IteratorMarker = iteratorMarker;
            var nextVertex = topologyNet.GetNextVertex(beginVertex, edge);

            var iteratorPathEdge = new IteratorPathEdge(beginVertex, nextVertex, edge);
            pathList.Add(iteratorPathEdge);

            beginVertex = nextVertex;
        }

        // Example: the walk A, B, C, D, B stops at B. The backward pass adds D, C, B and stops,
        // which gives B, C, D, B after the reversal, while the tail edge A-B stays in the net for
        // a later polyline.
        var polyline = new TopologyMeshPolyline();
        polyline.AddNextVertex(beginVertex);

        for (var i = pathList.Count - 1; i >= 0; i--)
        {
            var item = pathList[i];
            item.Start.RemoveEdge(item.Edge);
            item.End.RemoveEdge(item.Edge);
            polyline.AddNextVertex(item.Start);

            // Reaching the revisited vertex closes the loop. After a walk that ends at an open
            // end, no start equals that end, so the whole path is emitted.
            if (beginVertex == item.Start)
            {
                break;
            }
        }

        polyline.Reverse();
        return polyline;
    }

    private sealed class IteratorPathEdge
    {
        public IteratorPathEdge(TopologyMeshVertex start, TopologyMeshVertex end, TopologyMeshEdge edge)
        {
            Start = start;
            End = end;
            Edge = edge;
        }

        public TopologyMeshVertex Start { get; }
        public TopologyMeshVertex End { get; }
        public TopologyMeshEdge Edge { get; }
    }

    private readonly Plane3D _plane;
    private readonly TriangulatedMesh3D _mesh3D;
}
