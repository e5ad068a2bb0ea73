/*
 * Holds a horizontal obstacle outline as closed XY edges plus a Z range. The constructor rejects
 * edge sets that are not closed, repeat an edge or properly cross themselves, throwing
 * ArgumentException; TryFromContour turns a point list into a ring of edges and maps any such
 * rejection, an empty Z range or fewer than three distinct points to null. Points are compared per
 * coordinate with EqualsWithEpsilon, and every check compares pairs of edges, so cost grows with
 * the square of the edge count.
 */
using System;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Extensions;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using System.Collections.Generic;

namespace Prisarix.Acad.RayTracing;

/// <summary>
/// Препятствие, спроецированное в горизонтальную плоскость.
/// </summary>
public sealed class ObstacleFootprint2d
{
    /// <summary>
    /// Инициализирует препятствие уже построенными рёбрами контура в плоскости XY.
    /// Контур должен быть замкнутым: каждая вершина достигается четным числом рёбер.
    /// Повторяющиеся рёбра и само-пересечения рёбер отклоняются.
    /// </summary>
    public ObstacleFootprint2d(ConstantList<WallSegment2d> edges, double bottomZ, double topZ)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(edges.IsValid, nameof(edges));
        if (!IsClosed(edges))
        {
            throw new ArgumentException("Obstacle footprint contour is not closed", nameof(edges));
        }

        if (HasRepeatedEdges(edges))
        {
            throw new ArgumentException("Obstacle footprint contour has repeated edges", nameof(edges));
        }

        if (HasSelfIntersections(edges))
        {
            throw new ArgumentException("Obstacle footprint contour intersects itself", nameof(edges));
        }

        Edges = edges;
        BottomZ = bottomZ;
        TopZ = topZ;
    }

    /// <summary>
    /// Пытается построить препятствие по точкам контура; при неудаче возвращает null.
    /// </summary>
    public static ObstacleFootprint2d TryFromContour(IReadOnlyList<Point3d> contourPoints, double bottomZ, double topZ)
    {
        Guard.ThrowIf.Argument.IsNull(contourPoints);
        // A zero or inverted height range gives no obstacle.
        if (topZ <= bottomZ)
        {
            return null!;
        }

        var vertices = CollectVertices(contourPoints);
        if (vertices.Count < 3)
        {
            return null!;
        }

        var builder = ConstantList.CreateBuilder<WallSegment2d>(vertices.Count);
        // The modulo closes the ring: four vertices give edges 0→1, 1→2, 2→3 and 3→0, each
        // carrying the same Z range.
        for (int i = 0; i < vertices.Count; i++)
        {
            var start0 = vertices[i];
            var end0 = vertices[(i + 1) % vertices.Count];
            builder.Add(new WallSegment2d(start0.X, start0.Y, end0.X, end0.Y, bottomZ, topZ));
        }

        try
        {
            return new ObstacleFootprint2d(builder.MoveToConstant(), bottomZ, topZ);
        }
        catch (ArgumentException)
        {
            return null!;
        }
    }

    private static List<Point3d> CollectVertices(IReadOnlyList<Point3d> contourPoints)
    {
        var vertices = new List<Point3d>(contourPoints.Count);

        foreach (
            var point in contourPoints)
        {
            // Consecutive points equal within epsilon collapse into one, so A, A, B keeps A, B.
            if (vertices.Count > 0 && IsSamePoint(vertices[vertices.Count - 1].X, vertices[vertices.Count - 1].Y, point.X, point.Y))
            {
                continue;
            }

            vertices.Add(point);
        }

        // Trailing points equal to the first are dropped, so an explicitly closed list A, B, C, A
        // becomes A, B, C and the ring is closed only by the edge loop.
        while (vertices.Count > 1 && IsSamePoint(vertices[0].X, vertices[0].Y, vertices[vertices.Count - 1].X, vertices[vertices.Count - 1].Y))
        {
            vertices.RemoveAt(vertices.Count - 1);
        }

        return vertices;
    }

    public ConstantList<WallSegment2d> Edges { get; }

    public double BottomZ { get; }

    public double TopZ { get; }

    private static bool IsClosed(ConstantList<WallSegment2d> edges)
    {
        foreach (var edge in edges)
        {
            // Each endpoint must appear an even number of times among all edge ends: the open
            // chain A→B, B→C counts A once and fails.
            if (!HasEvenEndCount(edges, edge.StartX, edge.StartY) ||
                !HasEvenEndCount(edges, edge.EndX, edge.EndY))
            {
                return false;
            }
        }

        return true;
    }

    private static bool HasEvenEndCount(ConstantList<WallSegment2d> edges, double x, double y)
    {
        int count = 0;
        foreach (var edge in edges)
        {
            if (edge.StartX.EqualsWithEpsilon(x) && edge.StartY.EqualsWithEpsilon(y))
            {
                count++;
            }

            if (edge.EndX.EqualsWithEpsilon(x) && edge.EndY.EqualsWithEpsilon(y))
            {
                count++;
            }
        }

        return count % 2 == 0;
    }

    private static bool HasRepeatedEdges(ConstantList<WallSegment2d> edges)
    {
        for (int first = 0; first < edges.Count; first++)
        {
            for (int second = first + 1; second < edges.Count; second++)
            {
                if (IsSameEdge(edges[first], edges[second]))
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Direction is ignored: A→B and B→A count as the same edge, so the list A, B, C, B yields B→C
    /// and C→B and is rejected.
    /// </summary>
    private static bool IsSameEdge(WallSegment2d first, WallSegment2d second) =>
        (IsSamePoint(first.StartX, first.StartY, second.StartX, second.StartY) &&
         IsSamePoint(first.EndX, first.EndY, second.EndX, second.EndY)) ||
        (IsSamePoint(first.StartX, first.StartY, second.EndX, second.EndY) &&
         IsSamePoint(first.EndX, first.EndY, second.StartX, second.StartY));

    private static bool HasSelfIntersections(ConstantList<WallSegment2d> edges)
    {
        for (int first = 0; first < edges.Count; first++)
        {
            for (int second = first + 1; second < edges.Count; second++)
            {
                if (Intersect(edges[first], edges[second]))
                {
                    return true;
                }
            }
        }

        return false;
    }

    private static bool Intersect(WallSegment2d first, WallSegment2d second)
    {
        // Adjacent ring edges always share a vertex, so pairs sharing any endpoint are never
        // reported as crossing.
        if (SharesVertex(first, second))
        {
            return false;
        }

        double firstStartSide = SideOf(second, first.StartX, first.StartY);
        double firstEndSide = SideOf(second, first.EndX, first.EndY);
        double secondStartSide = SideOf(first, second.StartX, second.StartY);
        double secondEndSide = SideOf(first, second.EndX, second.EndY);
        // A crossing needs each edge's endpoints strictly on opposite sides of the other's line; a
        // zero product, from touching or collinear points, does not count.
        return firstStartSide * firstEndSide < 0.0 && secondStartSide * secondEndSide < 0.0;
    }

    private static bool SharesVertex(WallSegment2d first, WallSegment2d second) =>
        IsSamePoint(first.StartX, first.StartY, second.StartX, second.StartY) ||
        IsSamePoint(first.StartX, first.StartY, second.EndX, second.EndY) ||
        IsSamePoint(first.EndX, first.EndY, second.StartX, second.StartY) ||
        IsSamePoint(first.EndX, first.EndY, second.EndX, second.EndY);

    /// <summary>
    /// 2D cross product of the edge direction and the vector to the point: edge (0,0)→(1,0) and
    /// point (0,1) give 1·1 - 0·0 = 1, left of the edge; negative is right, zero is on the line.
    /// </summary>
    private static double SideOf(WallSegment2d edge, double pointX, double pointY) =>
        (edge.EndX - edge.StartX) * (pointY - edge.StartY) -
        (edge.EndY - edge.StartY) * (pointX - edge.StartX);

    private static bool IsSamePoint(double firstX, double firstY, double secondX, double secondY) =>
        firstX.EqualsWithEpsilon(secondX) && firstY.EqualsWithEpsilon(secondY);
}
