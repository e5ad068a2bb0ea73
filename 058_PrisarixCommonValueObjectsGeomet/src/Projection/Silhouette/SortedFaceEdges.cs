using System;

namespace Prisarix.Common.ValueObjects.Geometry.Projection.Silhouette;

/// <summary>
/// Posortowana lista krawędzi daje mozliwość na łatwe wyszukanie krawędzi z nią przyległej w trójkącie.
/// </summary>
internal struct SortedFaceEdges :
    IDisposable
{
    private const int EdgesPerFace = 3;
    private const int IndicesPerFace = 3;

    private NativeList<FaceEdge> _edges;

    public int Count => _edges.Count;

    public FaceEdge this[int index] => _edges[index];

    public ReadOnlySpan<FaceEdge> AsSpan(int start, int length)
    {
        // Slice throws if start or length fall outside the current edge count; matching edges lie
        // in one contiguous run because the list is sorted.
        return _edges.AsSpan().Slice(start, length);
    }

    public void Dispose()
    {
        _edges.Dispose();
    }
}
