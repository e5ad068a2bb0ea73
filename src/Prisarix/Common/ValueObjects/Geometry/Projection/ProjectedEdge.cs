/*
 * Holds an edge's two 2D endpoints paired with the full 3D edge they are stored against.
 */
using System.Numerics;

namespace Prisarix.Common.ValueObjects.Geometry.Projection;

internal readonly struct ProjectedEdge
{
    public Vector2 Start { get; }

    public Vector2 End { get; }

    /// <summary>
    /// Keeps the mesh id and both 3D endpoints as passed in.
    /// </summary>
    public OriginalEdge OriginalEdge { get; }

    public ProjectedEdge(in Vector2 start, in Vector2 end, in OriginalEdge originalEdge)
    {
        OriginalEdge = originalEdge;
        Start = start;
        End = end;
    }
}
