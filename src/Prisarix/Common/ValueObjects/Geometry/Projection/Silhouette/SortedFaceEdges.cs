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

    /// <summary>
    /// Lists the three edges of every triangle of <paramref name="mesh"/>, each with the face's third
    /// vertex, sorted so that the copies of an edge shared by several faces lie side by side.
    /// </summary>
    public SortedFaceEdges(Mesh mesh, System.Threading.CancellationToken cancellationToken = default)
    {
        var indices = mesh.Indices;
        var faceCount = indices.Count / IndicesPerFace;
        _edges = new NativeList<FaceEdge>(Math.Max(faceCount * EdgesPerFace, 1));
        try
        {
            for (var face = 0; face < faceCount; face++)
            {
                if ((face & 0x3F) == 0)
                    cancellationToken.ThrowIfCancellationRequested();

                var first = face * IndicesPerFace;
                int a = indices[first], b = indices[first + 1], c = indices[first + 2];
                _edges.Add(new FaceEdge(a, b, c));
                _edges.Add(new FaceEdge(b, c, a));
                _edges.Add(new FaceEdge(c, a, b));
            }

            _edges.Sort();
        }
        catch
        {
            _edges.Dispose();
            throw;
        }
    }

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
