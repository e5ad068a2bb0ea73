/*
 * Maps a vertex to pixel space in two steps. It transforms the vertex into the projection basis,
 * then shifts and scales its x and y using the grid parameters. The depth passes through
 * unchanged.
 */
using System.Numerics;
using System.Runtime.CompilerServices;
using JetBrains.Annotations;

namespace Prisarix.Common.ValueObjects.Geometry.Projection.Depth;

internal static class SceneRasterizer
{
    [Pure]
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static RasterVertex TransformAndRasterize(
        in Vector3 v,
        in ProjectionBasis projectionBasis,
        in SceneRasterizationParameters rasterizationParams)
    {
        var transformedEdge = v.TransformToBasis(in projectionBasis);
        
        return RasterizeTransformed(in transformedEdge, in rasterizationParams);
    }

    [Pure]
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static RasterVertex RasterizeTransformed(in Vector3 transformedEdge, in SceneRasterizationParameters rasterizationParams)
    {
        // Example: MinX -1 and ScaleX 100 put a basis x of 0.5 at pixel 150.
        var px = (transformedEdge.X - rasterizationParams.MinX) * rasterizationParams.ScaleX;
        var py = (transformedEdge.Y - rasterizationParams.MinY) * rasterizationParams.ScaleY;

        return new RasterVertex(px, py, transformedEdge.Z);
    }
}
