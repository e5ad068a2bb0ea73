/*
 * Pairs an edge index with a float parameter giving a split position along that edge.
 */
using System.Runtime.CompilerServices;

namespace Prisarix.Common.ValueObjects.Geometry.Projection.Intersections;

internal readonly struct EdgeParam
{
    public readonly int EdgeIndex;
    public readonly float Param;

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public EdgeParam(int edgeIndex, float param) : this()
    {
        EdgeIndex = edgeIndex;
        Param = param;
    }
}
