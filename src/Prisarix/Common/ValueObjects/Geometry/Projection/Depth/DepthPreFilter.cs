/*
 * Builds a depth buffer for a scene seen through a projection basis. It first transforms every
 * mesh vertex into the basis to find the x and y extents and the depth range. From these it
 * derives a pixel grid with square pixels and a one-pixel margin. The grid, the depth range and a
 * bound on coordinate size go to a builder, which rasterizes the scene and produces the buffer.
 * Cancellation is checked before the work starts and periodically during the bounds pass.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using JetBrains.Annotations;
using Prisarix.Common.Guard;

namespace Prisarix.Common.ValueObjects.Geometry.Projection.Depth;

internal static class DepthPreFilter
{
    private const int DefaultResolution = 2048;

    [NotNull]
    public static DepthBuffer Rasterize([NotNull] Scene scene,
        in ProjectionBasis basis,
        int resolution = DefaultResolution,
        CancellationToken cancellationToken = default)
    {
        cancellationToken.ThrowIfCancellationRequested();

        var bounds = ComputeProjectedBounds(scene, in basis, cancellationToken);
        var maxCoordinateMagnitude = EstimateMaxCoordinateMagnitude(in bounds);

        var (minZ, maxZ) = (bounds.MinZ, bounds.MaxZ);

        var rasterizationParameters = ComputeRasterizationParameters(in bounds, resolution);

        // The using declaration disposes the builder when the method returns, after Build has
        // produced the buffer.
        using var depthBufferBuilder =
            new DepthBufferBuilder(in rasterizationParameters, minZ, maxZ, maxCoordinateMagnitude, in basis);

        depthBufferBuilder.RasterizeScene(scene, cancellationToken);

        return depthBufferBuilder.Build();
    }

    /// <summary>
    /// Holds the x, y and depth extents in basis space rather than world space.
    /// </summary>
    private readonly record struct SceneBounds(
        float MinX,
        float MaxX,
        float MinY,
        float MaxY,
        float MinZ,
        float MaxZ);

    [Pure]
    private static SceneBounds ComputeProjectedBounds([NotNull] Scene scene,
        in ProjectionBasis projectionBasis,
        CancellationToken cancellationToken = default)
    {
        // Starting at the opposite float extremes lets the first vertex set every bound; a scene
        // with no vertices leaves them at those extremes.
        var minX = float.MaxValue;
        var maxX = float.MinValue;
        var minY = float.MaxValue;
        var maxY = float.MinValue;
        var minZ = float.MaxValue;
        var maxZ = float.MinValue;

        for (var meshIndex = 0; meshIndex < scene.Meshes.Count; meshIndex++)
        {
            // Masking with 0x3F checks cancellation once every 64 meshes, at indexes 0, 64, 128
            // and so on.
            if ((meshIndex & 0x3F) == 0)
                cancellationToken.ThrowIfCancellationRequested();

            var mesh = scene.Meshes[meshIndex];
            var vertices = mesh.Vertices;
            for (var vi = 0; vi < vertices.Count; vi++)
            {
                var v = vertices[vi];
                var (px, py, depth) = v.TransformToBasis(in projectionBasis);

                minX = MathF.Min(minX, px);
                maxX = MathF.Max(maxX, px);
                minY = MathF.Min(minY, py);
                maxY = MathF.Max(maxY, py);
                minZ = MathF.Min(minZ, depth);
                maxZ = MathF.Max(maxZ, depth);
            }
        }

        return new SceneBounds(minX, maxX, minY, maxY, minZ, maxZ);
    }

    /// <summary>
    /// Adjusts resolution so pixels are square in projection space,
    /// preventing axis-aligned artifacts on rectangular geometry.
    /// The dominant axis keeps full resolution; the minor axis is scaled proportionally.
    /// </summary>
    [Pure]
    private static (int Width, int Height) ComputeAspectCorrectResolution(float rangeX, float rangeY, int resolution)
    {
        // Example: ranges of 10 by 5 at resolution 2048 give 2048 by 1024 pixels; Math.Max keeps a
        // flat axis at least one pixel wide.
        if (rangeX >= rangeY)
        {
            var width = resolution;
            var height = Math.Max(1, (int) (resolution * rangeY / rangeX));
            return (width, height);
        }
        else
        {
            var height = resolution;
            var width = Math.Max(1, (int) (resolution * rangeX / rangeY));
            return (width, height);
        }
    }

    [Pure]
    private static SceneRasterizationParameters ComputeRasterizationParameters(
        in SceneBounds bounds,
        int resolution)
    {
        var rangeX = bounds.MaxX - bounds.MinX;
        var rangeY = bounds.MaxY - bounds.MinY;

        // Uniform padding: same absolute distance on all sides, all axes
        var maxDimension = Math.Max(rangeX, rangeY);
        // The pad is one pixel's width along the dominant axis: a range of 10 at 2048 adds about
        // 0.0049 on each side of both axes.
        var pad = maxDimension / resolution;

        var minX = bounds.MinX - pad;
        var minY = bounds.MinY - pad;
        var maxX = bounds.MaxX + pad;
        var maxY = bounds.MaxY + pad;

        rangeX = maxX - minX;
        rangeY = maxY - minY;

        var (width, height) = ComputeAspectCorrectResolution(rangeX, rangeY, resolution);

        // The 1e-7 floor stops a zero range from dividing by zero; each scale is pixels per basis
        // unit.
        var scaleX = (float) width / MathF.Max(rangeX, 1e-7f);
        var scaleY = (float) height / MathF.Max(rangeY, 1e-7f);

        return new SceneRasterizationParameters(width, height, minX, minY, scaleX, scaleY);
    }

    [Pure]
    private static float EstimateMaxCoordinateMagnitude(in SceneBounds bounds)
    {
        var absMaxX = MathF.Max(MathF.Abs(bounds.MinX), MathF.Abs(bounds.MaxX));
        var absMaxY = MathF.Max(MathF.Abs(bounds.MinY), MathF.Abs(bounds.MaxY));
        var absMaxZ = MathF.Max(MathF.Abs(bounds.MinZ), MathF.Abs(bounds.MaxZ));
        return MathF.Sqrt(absMaxX * absMaxX + absMaxY * absMaxY + absMaxZ * absMaxZ);
    }
}
