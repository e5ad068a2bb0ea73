/*
 * Undirected edge between two vertex indices that records the opposite corner of every triangle
 * added on it and carries the marker used by polyline walks.
 */
using System;
using System.Collections.Generic;

namespace Prisarix.Graphic.TriangulatedMeshToolkit;

public sealed class TopologyMeshEdge
{
    public List<int> ThirdIndices { get; } = new List<int>();

    public TopologyMeshEdge(int fIndex, int sIndex)
    {
        FirstIndex = fIndex;
        SecondIndex = sIndex;
    }

    public int FirstIndex { get; }
    public int SecondIndex { get; }

    /// <summary>
    /// Returns the endpoint opposite the given one, and throws when the given id is neither
    /// endpoint.
    /// </summary>
    public int GetOtherVertexId(int vertexId)
    {
        if (FirstIndex == vertexId)
        {
            return SecondIndex;
        }

        if (SecondIndex == vertexId)
        {
            return FirstIndex;
        }

        throw new ArgumentException($"Invalid vertexId param = {vertexId} First = {FirstIndex} Second = {SecondIndex}");
    }

    public int IteratorMarker { get; set; }
}
