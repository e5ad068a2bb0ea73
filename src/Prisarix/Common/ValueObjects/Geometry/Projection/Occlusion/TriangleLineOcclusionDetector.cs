using System;
using System.Collections.Concurrent;
using System.Numerics;
using System.Threading;
using System.Threading.Tasks;
using Prisarix.Common.ValueObjects.Geometry.Projection.Intersections;

namespace Prisarix.Common.ValueObjects.Geometry.Projection.Occlusion;

/// <summary>
/// Occlusion test of the split silhouette against the scene's triangles, indexed in a
/// <see cref="CsrUniformGrid2D"/>. Each piece of an edge between two consecutive splitting params
/// crosses no other edge in the image, so it is either wholly visible or wholly hidden: its
/// midpoint decides. The midpoint is hidden when a triangle covers it in the image plane (inside by
/// more than the triangle's in-plane tolerance, so a line on a triangle's outline stays visible) and
/// lies nearer the viewer there, that is at a larger depth along the view direction, by more than
/// that tolerance (so a line on the triangle's own plane stays visible).
/// </summary>
internal sealed class TriangleLineOcclusionDetector : ITriangleLineOcclusionDetector
{
    /// <summary>Pieces shorter than this, in edge parameter, are dropped.</summary>
    private const float MinPieceParam = 1e-7f;

    private readonly CsrUniformGrid2D _grid = new();
    private ProjectionBasis _basis = ProjectionBasis.Standard;
    private bool _hasScene;

    /// <inheritdoc />
    public void SetScene(Scene scene, in ProjectionBasis basis, ReadOnlySpan<bool> culledMeshes, CancellationToken cancellationToken = default)
    {
        Guard.ThrowIf.Argument.IsNull(scene);
        _hasScene = false;
        _basis = basis;
        _grid.Build(scene, in basis, culledMeshes, cancellationToken);
        _hasScene = true;
    }

    /// <inheritdoc />
    public void TestOcclusion<TContext>(SilhouetteSplitting silhouette,
                                        Action<TContext, Segment> onVisible,
                                        TContext context,
                                        CancellationToken cancellationToken = default)
    {
        Guard.ThrowIf.Argument.IsNull(onVisible);
        if (!_hasScene)
        {
            throw new InvalidOperationException("SetScene must be called before TestOcclusion.");
        }

        if (silhouette.IsEmpty)
        {
            return;
        }

        Parallel.ForEach(Partitioner.Create(0, silhouette.Count),
                         new ParallelOptions { CancellationToken = cancellationToken },
                         range =>
                         {
                             for (int i = range.Item1; i < range.Item2; i++)
                             {
                                 if (((i - range.Item1) & 63) == 0)
                                     cancellationToken.ThrowIfCancellationRequested();
                                 TestEdge(silhouette[i], onVisible, context);
                             }
                         });
        cancellationToken.ThrowIfCancellationRequested();
    }

    /// <inheritdoc />
    public void Dispose()
    {
        _hasScene = false;
        _grid.Dispose();
    }

    /// <summary>
    /// Walks the pieces of one edge in param order and reports each run of visible pieces as one
    /// segment, so a split that changes nothing does not cut the output line.
    /// </summary>
    private void TestEdge<TContext>(in EdgeSplitting splitting, Action<TContext, Segment> onVisible, TContext context)
    {
        OriginalEdge edge = splitting.Edge;
        SplittingParams splittingParams = splitting.Params;
        Vector3 direction = edge.End - edge.Start;

        bool inRun = false;
        float runStart = 0f;
        float runEnd = 0f;
        float t0 = SplittingParams.StartParam;
        for (int k = 1; k < splittingParams.Count; k++)
        {
            // Params are sorted; the clamp keeps a stray value outside [0, 1] from making a piece.
            float t1 = Math.Min(Math.Max(splittingParams[k], t0), SplittingParams.EndParam);
            if (t1 - t0 < MinPieceParam)
            {
                continue;
            }

            Vector3 midpoint = edge.Start + direction * ((t0 + t1) * 0.5f);
            if (!IsOccluded(midpoint))
            {
                if (!inRun)
                {
                    inRun = true;
                    runStart = t0;
                }

                runEnd = t1;
            }
            else if (inRun)
            {
                inRun = false;
                onVisible(context, MakeSegment(in edge, direction, runStart, runEnd));
            }

            t0 = t1;
        }

        if (inRun)
        {
            onVisible(context, MakeSegment(in edge, direction, runStart, runEnd));
        }
    }

    private static Segment MakeSegment(in OriginalEdge edge, Vector3 direction, float t0, float t1)
        => new(edge.Start + direction * t0, edge.Start + direction * t1, edge.MeshId);

    private bool IsOccluded(in Vector3 point)
    {
        Vector2 imagePoint = point.ProjectOnImagePlane(in _basis);
        float depth = Vector3.Dot(point, _basis.ViewDirection);
        return AnyOccluder(_grid.Query(imagePoint), imagePoint, depth)
               || AnyOccluder(_grid.CoarseQuery(imagePoint), imagePoint, depth)
               || AnyOccluder(_grid.OversizedTriangles, imagePoint, depth);
    }

    /// <summary>
    /// <c>true</c> when one of <paramref name="triangles"/> covers <paramref name="imagePoint"/> and
    /// lies nearer the viewer than <paramref name="depth"/> there. Lanes past the real triangle count
    /// hold arbitrary values and are ignored.
    /// </summary>
    private bool AnyOccluder(in SoATriangles triangles, Vector2 imagePoint, float depth)
    {
        if (triangles.Count == 0)
        {
            return false;
        }

        var rx = new Vector<float>(_basis.Right.X);
        var ry = new Vector<float>(_basis.Right.Y);
        var rz = new Vector<float>(_basis.Right.Z);
        var ux = new Vector<float>(_basis.Up.X);
        var uy = new Vector<float>(_basis.Up.Y);
        var uz = new Vector<float>(_basis.Up.Z);
        var dx = new Vector<float>(_basis.ViewDirection.X);
        var dy = new Vector<float>(_basis.ViewDirection.Y);
        var dz = new Vector<float>(_basis.ViewDirection.Z);
        var px = new Vector<float>(imagePoint.X);
        var py = new Vector<float>(imagePoint.Y);
        var pz = new Vector<float>(depth);

        int width = Vector<float>.Count;
        for (int i = 0; i < triangles.Count; i += width)
        {
            // Image-plane coordinates (x, y) and depth (z) of the three vertices.
            Vector<float> v1X = triangles.V1X(i), v1Y = triangles.V1Y(i), v1Z = triangles.V1Z(i);
            Vector<float> v2X = triangles.V2X(i), v2Y = triangles.V2Y(i), v2Z = triangles.V2Z(i);
            Vector<float> v3X = triangles.V3X(i), v3Y = triangles.V3Y(i), v3Z = triangles.V3Z(i);
            Vector<float> ax = v1X * rx + v1Y * ry + v1Z * rz, ay = v1X * ux + v1Y * uy + v1Z * uz, az = v1X * dx + v1Y * dy + v1Z * dz;
            Vector<float> bx = v2X * rx + v2Y * ry + v2Z * rz, by = v2X * ux + v2Y * uy + v2Z * uz, bz = v2X * dx + v2Y * dy + v2Z * dz;
            Vector<float> cx = v3X * rx + v3Y * ry + v3Z * rz, cy = v3X * ux + v3Y * uy + v3Z * uz, cz = v3X * dx + v3Y * dy + v3Z * dz;
            Vector<float> tolerance = triangles.InPlaneTolerance(i);

            // Twice the signed areas of the sub-triangles opposite each vertex; they sum to twice
            // the triangle's signed area.
            Vector<float> w1 = (bx - px) * (cy - py) - (by - py) * (cx - px);
            Vector<float> w2 = (cx - px) * (ay - py) - (cy - py) * (ax - px);
            Vector<float> w3 = (ax - px) * (by - py) - (ay - py) * (bx - px);
            Vector<float> area = w1 + w2 + w3;
            Vector<float> sign = Vector.ConditionalSelect(Vector.LessThan(area, Vector<float>.Zero), -Vector<float>.One, Vector<float>.One);
            w1 *= sign;
            w2 *= sign;
            w3 *= sign;
            area *= sign;

            // w / side length is the point's distance from that side, inside the triangle.
            Vector<int> inside = Vector.GreaterThan(w1, tolerance * Length(cx - bx, cy - by))
                                 & Vector.GreaterThan(w2, tolerance * Length(ax - cx, ay - cy))
                                 & Vector.GreaterThan(w3, tolerance * Length(bx - ax, by - ay));
            if (Vector<int>.Zero.Equals(inside))
            {
                continue;
            }

            Vector<float> triangleDepth = (w1 * az + w2 * bz + w3 * cz) / area;
            Vector<int> hidden = inside & Vector.GreaterThan(triangleDepth, pz + tolerance);
            int lanes = Math.Min(width, triangles.Count - i);
            for (int lane = 0; lane < lanes; lane++)
            {
                if (hidden[lane] != 0)
                {
                    return true;
                }
            }
        }

        return false;
    }

    private static Vector<float> Length(Vector<float> x, Vector<float> y) => Vector.SquareRoot(x * x + y * y);
}
