/*
 * Finds the border edges of the part of a mesh whose face normals point along a plane's normal.
 * Visible faces come from VisibleFacesInTriangulatedMesh, each of their edges is registered in
 * TopologyMeshEdges, and TopologyMeshEdges then picks the borders. Nothing is cached, so each read
 * of BorderEdges repeats the whole search.
 */
using System.Collections.Generic;
using Prisarix.Graphic.Geometry;
using Prisarix.Graphic.TriangulatedMesh;

namespace Prisarix.Graphic.TriangulatedMeshToolkit;

public sealed class VisibleBorderEdgesInTriangulatedMesh
{
    public VisibleBorderEdgesInTriangulatedMesh(
        TriangulatedMesh3D mesh3D,
        Plane3D plane)
    {
        Guard.ThrowIf.Argument.IsNull(mesh3D);

        _mesh3D = mesh3D;
        _plane = plane;
    }

    public IReadOnlyList<TopologyMeshEdge> BorderEdges
    {
        get
        {
            // Each visible triangle adds all three of its edges, each with the opposite vertex, so
            // edge sharing can be counted.
            var visibleFaces = new VisibleFacesInTriangulatedMesh(_mesh3D, _plane).VisibleFaces;
            var edges = new TopologyMeshEdges();
            // Visible faces come as flat triples, so a step of 3 visits each triangle once.
            for (var i = 0; i < visibleFaces.Count; i += 3)
            {
                edges.AddEdge(visibleFaces[i], visibleFaces[i + 1], visibleFaces[i + 2]);
                edges.AddEdge(visibleFaces[i + 1], visibleFaces[i + 2], visibleFaces[i]);
                edges.AddEdge(visibleFaces[i + 2], visibleFaces[i], visibleFaces[i + 1]);
            }

            // The mesh is passed so the side test can read vertex positions by index.
            return edges.GetBorderEdges(_mesh3D, _plane);
        }
    }

    private readonly TriangulatedMesh3D _mesh3D;
    private readonly Plane3D _plane;
}
