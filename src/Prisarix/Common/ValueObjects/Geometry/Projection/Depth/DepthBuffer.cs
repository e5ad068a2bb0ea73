namespace Prisarix.Common.ValueObjects.Geometry.Projection.Depth;

using System;
using System.Collections.Generic;
using System.Numerics;
using System.Runtime.CompilerServices;
using System.Threading;

using JetBrains.Annotations;

/// <summary>
/// Read-only depth-buffer accessor: per-pixel max depth, mesh-id and slope, plus the
/// float-precision tolerance used by the occlusion queries. Built once
/// per render by <see cref="DepthBufferBuilder.Build"/>.
/// </summary>
/// <remarks>
/// <para>The <see cref="FloatBias"/> tolerance used by <see cref="IsEdgeOccluded"/>
/// and <see cref="IsMeshFullyOccluded"/> is <c>max(depthRange * 0.0002, maxCoordMagnitude * 0.0000006)</c>.</para>
/// </remarks>
internal struct DepthBuffer: IDisposable
{
    private readonly ProjectionBasis _basis;
    /// <summary>Rasterization dimensions snapshot — captured at construction
    /// time so the occlusion queries don't need it as a parameter.</summary>
    public readonly SceneRasterizationParameters RasterizationParams;

    public readonly float MinDepth;
    public readonly float MaxDepth;
    public readonly float MaxCoordMagnitude;
    /// <summary>Depth tolerance:
    /// <c>max(depthRange * 0.0002, maxCoordMagnitude * 0.0000006)</c>.</summary>
    public readonly float FloatBias;
    
    // Owns the three buffers directly; they are moved in from DepthBufferBuilder at
    // Build time.
    /// <summary>Max depth per pixel.</summary>
    private NativeArray<float> _maxDepthPerPixel;
    /// <summary>Id of the mesh holding the max depth per pixel.
    /// <c>-1</c> for empty pixels.</summary>
    private NativeArray<int> _meshIds;

    /// <summary>Per-pixel maximum depth slope of the fragments covering it.</summary>
    private NativeArray<float> _slope;

    public readonly float DepthRange => MaxDepth - MinDepth;
    private const float FloatErrorFactor = 0.0000006f;
    private const float DiscretizationFactor = 0.0002f;

    /// <summary>Pixel inflation applied around an edge's endpoint bbox in
    /// <see cref="IsEdgeOccluded"/>.</summary>
    private const int EdgeBboxInflatePixels = 2;

    internal DepthBuffer(
        in SceneRasterizationParameters rasterizationParams,
        float minDepth,
        float maxDepth,
        float maxCoordMagnitude,
        in ProjectionBasis projectionBasis,
        ref NativeArray<float> maxDepthPerPixel,
        ref NativeArray<int> meshIds,
        ref NativeArray<float> slope)
    {
        RasterizationParams = rasterizationParams;
        MinDepth = minDepth;
        MaxDepth = maxDepth;
        MaxCoordMagnitude = maxCoordMagnitude;
        _basis = projectionBasis;
        _maxDepthPerPixel = maxDepthPerPixel.Move();
        _meshIds = meshIds.Move();
        _slope = slope.Move();
        // The bias scales with depth range and coordinate size. A range of 100 gives 0.02; a
        // magnitude of 100000 gives 0.06, so the larger wins.
        FloatBias = MathF.Max((maxDepth - minDepth) * DiscretizationFactor, maxCoordMagnitude * FloatErrorFactor);
    }



    /// <summary>True iff the depth buffer has been disposed (the max-depth
    /// buffer is no longer allocated).</summary>
    public readonly bool IsDisposed => !_maxDepthPerPixel.IsAllocated;
    
    private readonly void ThrowIfDisposed()
    {
        if (IsDisposed)
            throw new ObjectDisposedException(nameof(DepthBuffer));
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static bool TryRoundAndClip(float minF, float maxF, int cellsCount, out int pMin, out int pMax)
    {
        // Floor and ceiling widen the box outwards before clipping, so a partly covered edge pixel
        // is still tested.
        pMin = Math.Max(0,              (int)MathF.Floor(minF));
        pMax = Math.Min(cellsCount - 1, (int)MathF.Ceiling(maxF));
        // False when the range lies wholly outside the buffer, for example maxF below 0 or minF at
        // or beyond cellsCount.
        return pMin <= pMax;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private readonly bool TryRoundAndClip(float pxMinF, float pxMaxF, float pyMinF, float pyMaxF,
        out ClippedBoundingBox bbox)
    {
        if (false == TryRoundAndClip(pxMinF, pxMaxF, RasterizationParams.Width, out var xMin, out var xMax) ||
            false == TryRoundAndClip(pyMinF, pyMaxF, RasterizationParams.Height, out var yMin, out var yMax))
        {
            bbox = default;
            return false;
        }

        bbox = new ClippedBoundingBox(xMin, xMax, yMin, yMax);
        return true;
    }

    /// <summary>Inclusive pixel bounds, clipped to the buffer.</summary>
    private readonly record struct ClippedBoundingBox(int PxMin, int PxMax, int PyMin, int PyMax)
    { }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private readonly RasterVertex RasterizeTransformed(in Vector3 transformedEdge)
    {
        return SceneRasterizer.RasterizeTransformed(transformedEdge, in RasterizationParams);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private readonly RasterVertex TransformAndRasterize(in Vector3 v)
    {
        return SceneRasterizer.TransformAndRasterize(v, in _basis, in RasterizationParams);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public readonly float GetMaxDepth(int idx) => _maxDepthPerPixel[idx];

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public readonly int GetMeshId(int idx) => _meshIds[idx];
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public readonly float GetSlope(int idx) => _slope[idx];

    /// <summary>
    /// Returns <c>true</c> iff the edge is hidden: both endpoints are rasterized and the
    /// larger of their depths must lie below <c>maxDepth - (2 * slope + FloatBias)</c> at
    /// every buffer pixel of the endpoints' bbox inflated by 2 pixels. Returns
    /// <c>false</c> when that bbox lies outside the buffer.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public readonly bool IsEdgeOccluded(in OriginalEdge edge)
    {
        ThrowIfDisposed();
        var e1 = this.TransformAndRasterize(edge.Start);
        var e2 = this.TransformAndRasterize(edge.End);

        const float Inflate = 2f;
        // The edge's nearest endpoint depth is tested against every pixel, so one pixel where the
        // edge might show makes it visible.
        var refZ = MathF.Max(e1.Depth, e2.Depth);
        if (false == TryRoundAndClip(
                MathF.Min(e1.Px, e2.Px) - Inflate, MathF.Max(e1.Px, e2.Px) + Inflate,
                MathF.Min(e1.Py, e2.Py) - Inflate, MathF.Max(e1.Py, e2.Py) + Inflate, out var bounds))
        {
            return false;
        }

        var floatBias = FloatBias;
        for (int py = bounds.PyMin; py <= bounds.PyMax; py++)
        {
            var rowOffset = py * RasterizationParams.Width;
            for (int px = bounds.PxMin; px <= bounds.PxMax; px++)
            {
                var i = rowOffset + px;

                // Twice the stored slope allows for depth change across the 2-pixel inflation
                // beyond the endpoints.
                var distanceMargin = _slope[i] * 2 + floatBias;

                // A pixel never rasterized holds float.MinValue, so any edge reaching it counts as
                // visible.
                if (refZ >= _maxDepthPerPixel[i] - distanceMargin)
                    return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Returns <c>true</c> iff the whole mesh is hidden. The mesh's vertices are
    /// transformed into the projection basis; the extent of the first two coordinates is
    /// rasterized to a pixel rectangle and the largest depth is taken. Returns
    /// <c>false</c> when the rectangle lies outside the buffer, when any of its pixels is
    /// held by this mesh, or when the largest depth reaches
    /// <c>maxDepth - (slope + FloatBias)</c> at any of its pixels. Cancellation is checked
    /// every 64 rows.
    /// </summary>
    public readonly bool IsMeshFullyOccluded(Mesh mesh, CancellationToken cancellationToken = default)
    {        
        ThrowIfDisposed();

        IReadOnlyList<Vector3> localVertices = mesh.Vertices;
        // A mesh with no vertices is reported as visible.
        if (localVertices.Count == 0)
            return false;

        const float MaxFloat = float.MaxValue;
        const float MinFloat = float.MinValue;
        float zMax         = MinFloat;
        float minU         = MaxFloat;
        float maxU         = MinFloat;
        float minV         = MaxFloat;
        float maxV         = MinFloat;
        for (int idx = 0; idx < localVertices.Count; idx++)
        {
            var (u, v, depth) = localVertices[idx].TransformToBasis(in _basis);
            if (depth > zMax) zMax = depth;
            minU = MathF.Min(minU, u);
            maxU = MathF.Max(maxU, u);
            minV = MathF.Min(minV, v);
            maxV = MathF.Max(maxV, v);
        }

        // Depth is passed as 0 because only the pixel position of the u/v extent is used here.
        var v0 = RasterizeTransformed(new(minU, minV, 0f));
        var v1 = RasterizeTransformed(new(maxU, maxV, 0f));
        if (false == TryRoundAndClip(v0.Px, v1.Px, v0.Py, v1.Py, out var bounds))
            return false;

        var floatBias = FloatBias;
        for (int py = bounds.PyMin; py <= bounds.PyMax; py ++)
        {
            if ((py & 63) == 0) cancellationToken.ThrowIfCancellationRequested();

            var meshBelongsToBufferIndex = py * RasterizationParams.Width;

            for (int px = bounds.PxMin; px <= bounds.PxMax; px++)
            {
                var i = meshBelongsToBufferIndex + px;

                // Any pixel won by this mesh means it is at least partly visible.
                if (_meshIds[i] == mesh.Id)
                    return false;

                var storedDepth = _maxDepthPerPixel[i];
                var storedDepthMargin = _slope[i] + floatBias;

                // Unlike edges, only one slope is allowed, since the rectangle is not inflated.
                if (zMax >= storedDepth - storedDepthMargin)
                    return false;
            }
        }

        return true;
    }

    /// <summary>Releases the max-depth, mesh-id and slope buffers.</summary>
    public void Dispose()
    {
        if (_maxDepthPerPixel.IsAllocated)
            _maxDepthPerPixel.Dispose();
        if (_meshIds.IsAllocated)
            _meshIds.Dispose();
        if (_slope.IsAllocated)
            _slope.Dispose();
    }
}
