/*
 * Holds one triangle edge as an ordered vertex pair plus the face's third vertex; comparison uses
 * only Start then End, so sorting groups faces that share an edge.
 */
using System;

namespace Prisarix.Common.ValueObjects.Geometry.Projection.Silhouette;

/// <summary>
/// Przechowuje informację o krawędzi oraz o przeciwnym wierzchołku
/// </summary>
internal readonly struct FaceEdge :
    IComparable<FaceEdge>
{
    public readonly int Start;
    public readonly int End;
    public readonly int OppositeVertexInFace;

    public FaceEdge(int firstEdgeVertex, int secondEdgeVertex, int oppositeVertexInFace)
    {
        // Swaps the endpoints so either winding gives the same pair: (7, 3, 5) stores Start 3, End
        // 7, opposite 5.
        if (firstEdgeVertex < secondEdgeVertex)
        {
            this.Start = firstEdgeVertex;
            this.End = secondEdgeVertex;
        }
        else
        {
            this.Start = secondEdgeVertex;
            this.End = firstEdgeVertex;
        }

        this.OppositeVertexInFace = oppositeVertexInFace;
    }

    public int CompareTo(FaceEdge other)
    {
        var diff = Start.CompareTo(other.Start);
        return diff == 0 ? End.CompareTo(other.End) : diff;
    }
}
