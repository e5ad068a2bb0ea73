namespace Prisarix.Common.ValueObjects.Geometry.Projection.Depth;

using System;
using System.Collections.Generic;
using System.Numerics;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

/// <summary>
/// Construction-side of the depth-buffer pipeline. Owns the per-pixel max-depth,
/// mesh-id and slope buffers, rasterizes the scene's meshes into them in parallel, and
/// hands them over to a <see cref="DepthBuffer"/> in <see cref="Build"/>.
/// </summary>
internal sealed class DepthBufferBuilder : IDisposable
{
    /// <summary>Triangles whose doubled pixel-space area is below this value are
    /// skipped as degenerate.</summary>
    private const float DegenerateTriangleAreaEpsilon = 1.0e-6f;

    private readonly SceneRasterizationParameters _rasterizationParams;
    private readonly float _minDepth;
    private readonly float _maxDepth;
    private readonly float _maxCoordMagnitude;
    private readonly ProjectionBasis _basis;

    // Build-time buffers (max depth, meshIds, slope). Moved out to the returned
    // DepthBuffer at Build time — Build then leaves this empty.
    private NativeArray<float> _maxDepthPerPixel;
    private NativeArray<int> _meshIds;
    private NativeArray<float> _slope;

    public DepthBufferBuilder(
        in SceneRasterizationParameters rasterizationParams,
        float minDepth, float maxDepth,
        float maxCoordMagnitude,
        in ProjectionBasis basis)
    {
        _rasterizationParams = rasterizationParams;
        _minDepth = minDepth;
        _maxDepth = maxDepth;
        _maxCoordMagnitude = maxCoordMagnitude;
        _basis = basis;

        var bufferElements = rasterizationParams.Width * rasterizationParams.Height;
        try
        {
            // Empty pixels: lowest possible depth, mesh id -1, zero slope.
            _maxDepthPerPixel = new NativeArray<float>(bufferElements);
            _meshIds = new NativeArray<int>(bufferElements);
            _slope = new NativeArray<float>(bufferElements);
            // float.MinValue marks empty pixels, so any fragment depth beats it and edge tests
            // against them fail.
            _maxDepthPerPixel.Fill(float.MinValue);
            _meshIds.Fill(-1);
            _slope.Clear();
        }
        catch
        {
            // Dispose checks IsAllocated, so buffers never created on a failed allocation are
            // skipped.
            this.Dispose();
            throw;
        }
    }

    /// <summary>Atomically raises <c>buffer[idx]</c> to (at least) <paramref name="value"/>.</summary>
    /// <remarks>
    /// Returns the value seen before the update so the caller can tell whether its
    /// value won.
    /// </remarks>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static float AtomicSetMaxValue(in NativeArray<float> buffer, int idx, float value)
    {
        float existingValue;
        do
            existingValue = buffer[idx];
        // value <= existingValue leaves the loop without writing. Otherwise the compare-exchange
        // retries until the new value is stored or another thread stores a value at least as
        // large.
        while (!(value <= existingValue) &&
               Interlocked.CompareExchange(ref buffer[idx], value, existingValue) != existingValue);

        return existingValue;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private RasterVertex TransformAndRasterize(in Vector3 v)
    {
        return SceneRasterizer.TransformAndRasterize(v, in _basis, in _rasterizationParams);
    }

    /// <summary>
    /// Rasterizes every mesh of the scene in parallel, one task per mesh. Each triangle
    /// is projected to sub-pixel coordinates and walked over its pixel bbox with
    /// incremental barycentric weights and depth; each covered pixel centre atomically
    /// raises the pixel's max depth and slope, and the mesh id is stored when the
    /// triangle's depth wins. Cancellation is checked every 64 triangles.
    /// </summary>
    public void RasterizeScene(Scene scene, CancellationToken cancellationToken)
    {
        if (scene.Meshes.Count == 0)
            return;

        Parallel.For(
            0,
            scene.Meshes.Count,
            new ParallelOptions { CancellationToken = cancellationToken },
            meshIndex =>
            {
                var mesh = scene.Meshes[meshIndex];

                IReadOnlyList<Vector3> localVertices = mesh.Vertices;
                IReadOnlyList<int> localIndices = mesh.Indices;
                
                // Trailing indices that do not form a whole triangle are ignored.
                var indicesCount = localIndices.Count / 3;
                var meshId = mesh.Id;

                for (var triangle = 0; triangle < indicesCount; triangle++)
                {
                    // Check for cancellation every 64 triangles.
                    if ((triangle & 0b111111) == 0)
                        cancellationToken.ThrowIfCancellationRequested();

                    var v0 = TransformAndRasterize(localVertices[localIndices[triangle * 3]]);
                    var v1 = TransformAndRasterize(localVertices[localIndices[triangle * 3 + 1]]);
                    var v2 = TransformAndRasterize(localVertices[localIndices[triangle * 3 + 2]]);
                    RasterizeTriangleConcurrently(meshId, v0, v1, v2);
                }
            }
        );
    }

    private void RasterizeTriangleConcurrently(int meshId, in RasterVertex v0, in RasterVertex v1, in RasterVertex v2)
    {
        var px1 = v0.Px;
        var py1 = v0.Py;
        var px2 = v1.Px;
        var py2 = v1.Py;
        var px3 = v2.Px;
        var py3 = v2.Py;

        // Twice the signed area of the triangle in pixel space.
        var area = (py2 - py3) * (px1 - px3) + (px3 - px2) * (py1 - py3);
        // Skipping near-zero area avoids a huge oneOverArea below.
        if (MathF.Abs(area) < DegenerateTriangleAreaEpsilon)
            return;

        var oneOverArea = 1f / area;

        var minX = Math.Max(0, (int)MathF.Floor(MathF.Min(px1, MathF.Min(px2, px3))));
        var maxX = Math.Min(_rasterizationParams.Width - 1,
            (int)MathF.Ceiling(MathF.Max(px1, MathF.Max(px2, px3))));
        var minY = Math.Max(0, (int)MathF.Floor(MathF.Min(py1, MathF.Min(py2, py3))));
        var maxY = Math.Min(_rasterizationParams.Height - 1,
            (int)MathF.Ceiling(MathF.Max(py1, MathF.Max(py2, py3))));

        // The bbox lies entirely outside the buffer.
        if (minX > maxX || minY > maxY)
            return;

        // Barycentric weight increments per one-pixel step along X and along Y.
        var dw0DeltaX = (py2 - py3) * oneOverArea;
        var dw0DeltaY = (px3 - px2) * oneOverArea;
        var dw1DeltaX = (py3 - py1) * oneOverArea;
        var dw1DeltaY = (px1 - px3) * oneOverArea;

        // Depth increments per one-pixel step; the slope is the larger of their magnitudes.
        var depthDiff1 = v0.Depth - v2.Depth;
        var depthDiff2 = v1.Depth - v2.Depth;
        var depthDeltaX = dw0DeltaX * depthDiff1 + dw1DeltaX * depthDiff2;
        var depthDeltaY = dw0DeltaY * depthDiff1 + dw1DeltaY * depthDiff2;
        var slope = MathF.Max(MathF.Abs(depthDeltaX), MathF.Abs(depthDeltaY));
        var pxMinPos = minX + 0.5f;
        var pyMinPos = minY + 0.5f;

        // Weights and depth at the centre of the bbox's first pixel.
        var initialW0continuous = ((py2 - py3) * (pxMinPos - px3) + (px3 - px2) * (pyMinPos - py3)) * oneOverArea;
        var initialW1continuous = ((py3 - py1) * (pxMinPos - px3) + (px1 - px3) * (pyMinPos - py3)) * oneOverArea;
        var initialDepth = initialW0continuous * depthDiff1 + initialW1continuous * depthDiff2 + v2.Depth;
        var rowW0 = initialW0continuous;
        var rowW1 = initialW1continuous;
        var rowDepth = initialDepth;
        var pyStart = minY;
        var rowOffset = pyStart * _rasterizationParams.Width;
        var pyEnd = maxY + 1;
        for (var py = pyStart; py < pyEnd; py++)
        {
            var w0 = rowW0;
            var w1 = rowW1;
            var curDepth = rowDepth;
            var pxStart = minX;

            var meshBelongsToBufferIndex = rowOffset + pxStart;
            var pxEnd = maxX + 1;
            for (var px = pxStart; px < pxEnd; px++)
            {
                var w2 = 1f - w0 - w1;
                // Pixels on an edge, where a weight is exactly 0, are covered. Neighbouring
                // triangles may both write them; the max keeps this order-free.
                if (w0 >= 0f && w1 >= 0f && w2 >= 0f)
                {
                    var replacedDepth = AtomicSetMaxValue(in _maxDepthPerPixel, meshBelongsToBufferIndex, curDepth);

                    // The id is written without atomicity after the depth swap. Under a race a
                    // mesh with lower depth may write last, so ids are not kept exactly in step
                    // with max depth.
                    if (curDepth > replacedDepth)
                        _meshIds[meshBelongsToBufferIndex] = meshId;

                    // The slope is the pixel's maximum over all covering triangles, not the slope
                    // of the winning one.
                    AtomicSetMaxValue(in _slope, meshBelongsToBufferIndex, slope);
                }

                // Step to the next pixel in the row.
                w0 += dw0DeltaX;
                w1 += dw1DeltaX;
                curDepth += depthDeltaX;
                meshBelongsToBufferIndex++;
            }

            // Row values are stepped from the row start, not carried from the row's end, so x-step
            // error does not build up across rows.
            rowW0 += dw0DeltaY;
            rowW1 += dw1DeltaY;
            rowDepth += depthDeltaY;
            rowOffset += _rasterizationParams.Width;
        }
    }

    /// <summary>
    /// Constructs the <see cref="DepthBuffer"/> from the buffers filled by
    /// <see cref="RasterizeScene"/>, moving them out of this builder.
    /// </summary>
    public DepthBuffer Build()
    {
        // Build is single-shot: after the move-out the builder no longer owns the buffers.
        if (!_maxDepthPerPixel.IsAllocated)
        {
            // The moves inside DepthBuffer's constructor leave these arrays unallocated, which is
            // what this check detects.
            throw new InvalidOperationException(
                $"{nameof(DepthBufferBuilder)}.{nameof(Build)} called twice or after Dispose.");
        }
        return new DepthBuffer(
            in _rasterizationParams,
            _minDepth,
            _maxDepth,
            _maxCoordMagnitude,
            in _basis,
            ref _maxDepthPerPixel,
            ref _meshIds,
            ref _slope);
    }

    /// <summary>
    /// Disposes the buffers still owned by this builder (none after <see cref="Build"/>).
    /// </summary>
    public void Dispose()
    {
        if (_maxDepthPerPixel.IsAllocated) _maxDepthPerPixel.Dispose();
        if (_meshIds.IsAllocated) _meshIds.Dispose();
        if (_slope.IsAllocated) _slope.Dispose();
    }
}
