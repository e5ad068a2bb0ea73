/*
 * Collects mesh edges keyed by their unordered endpoint pair and records the opposite corner of
 * each triangle registered on an edge. It then selects border edges for a plane. An edge counts as
 * a border when only one triangle uses it, or when all its opposite corners lie on the same side
 * of the plane that contains the edge and runs along the given normal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Graphic.Geometry;
using Prisarix.Graphic.TriangulatedMesh;

namespace Prisarix.Graphic.TriangulatedMeshToolkit;

internal sealed class TopologyMeshEdges
{
    /// <summary>
    /// Each call adds one triangle's opposite corner to the edge. The stored edge keeps the
    /// endpoint order of the first call for that pair, and repeated calls for the same triangle are
    /// counted again.
    /// </summary>
    public void AddEdge(int fIndex, int sIndex, int tIndex)
    {
        var key = new TopologyMeshEdgeKey(fIndex, sIndex);
        if (!_edges.TryGetValue(key, out var edge))
        {
            edge = new TopologyMeshEdge(fIndex, sIndex);
            _edges.Add(key, edge);
        }

        Guard.ThrowIf.Variable.IsNull(edge);
        edge.ThirdIndices.Add(tIndex);
    }

    public IReadOnlyList<TopologyMeshEdge> GetBorderEdges(
        TriangulatedMesh3D mesh3D,
        Plane3D plane)
    {
        return _edges.Values.Where(e => e.ThirdIndices.Count == 1 || AllIndicesSameSide(e, mesh3D, plane))
                      .ToList();
    }

    private bool AllIndicesSameSide(
        TopologyMeshEdge edge,
        TriangulatedMesh3D mesh3D,
        Plane3D plane)
    {
        if (edge.ThirdIndices.Count < 2)
        {
            return true;
        }

        var p1 = mesh3D.Vertices[edge.FirstIndex];
        var p2 = mesh3D.Vertices[edge.SecondIndex];
        // pN lies one normalized normal step from p1, so vN points along the plane normal and v1
        // along the edge.
        var pN = p1 + plane.Normal.Normalize();

        var v1 = p2 - p1;
        var vN = pN - p1;

        if (v1.IsZeroLength || vN.IsZeroLength)
        {
            return false;
        }

        var vector = v1.CrossProduct(vN);

        // The cross product of the edge and the normal is perpendicular to the plane through the
        // edge along the normal. The sign of the product with each corner offset tells which side
        // that corner lies on, and a corner on that plane gives 0, which counts as a side of its
        // own.
        var sign = Math.Sign(vector * (mesh3D.Vertices[edge.ThirdIndices[0]] - p1));
        foreach (var thirdIndex in edge.ThirdIndices.Skip(1))
        {
            var normalSign = Math.Sign(vector * (mesh3D.Vertices[thirdIndex] - p1));
            if (normalSign != sign)
            {
                return false;
            }
        }

        return true;
    }

    private readonly Dictionary<TopologyMeshEdgeKey, TopologyMeshEdge> _edges = new ();

    private readonly struct TopologyMeshEdgeKey : IEquatable<TopologyMeshEdgeKey>
    {
        public bool Equals(TopologyMeshEdgeKey other)
        {
            return FIndex == other.FIndex && SIndex == other.SIndex;
        }

        public override bool Equals(object? obj)
        {
            if (obj is null)
            {
                return false;
            }

            return obj is TopologyMeshEdgeKey key && Equals(key);
        }

        public override int GetHashCode()
        {
            return FIndex * 397 ^ (SIndex);
        }

        public static bool operator ==(TopologyMeshEdgeKey left, TopologyMeshEdgeKey right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(TopologyMeshEdgeKey left, TopologyMeshEdgeKey right)
        {
            return !left.Equals(right);
        }

        private int SIndex { get; }
        private int FIndex { get; }

        public TopologyMeshEdgeKey(int sIndex, int fIndex)
        {
            // Normalizes the pair so that FIndex holds the smaller index: (7,3) and (3,7) both
            // give FIndex 3 and SIndex 7.
            if (fIndex < sIndex)
            {
                SIndex = sIndex;
                FIndex = fIndex;
            }
            else
            {
                SIndex = fIndex;
                FIndex = sIndex;
            }
        }
    }
}
