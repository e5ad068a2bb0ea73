/*
 * Collects topology vertices in the order they are added and turns them into a Polyline3d of their
 * positions; Reverse flips that order in place before conversion.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Utils.Geometry3d;

namespace Prisarix.Graphic.TriangulatedMeshToolkit;

internal sealed class TopologyMeshPolyline
{
    public void AddNextVertex(TopologyMeshVertex vertex)
    {
        _vertices.Add(vertex);
    }

    public void Reverse()
    {
        _vertices.Reverse();
    }

    public Polyline3d ToPolyline3d()
    {
        return new Polyline3d(_vertices.Select(v => v.VertexPosition).ToList());
    }

    private readonly List<TopologyMeshVertex> _vertices = new ();
}
