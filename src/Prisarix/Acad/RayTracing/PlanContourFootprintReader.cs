/*
 * Reads the plan contour of a planar shadow complex from the CAD drawing and turns it into a
 * closed footprint with the complex's bottom and top heights. TryRead checks planarity and a
 * positive height range, then fetches the contour segments. It converts their points to model
 * coordinates relative to a base point and passes the deduplicated point list to BuildFootprint,
 * which closes it into edges. Any failure, including a thrown exception, which is logged, yields
 * null instead of a footprint.
 */
using System;
using System.Collections.Generic;

using Prisarix.Acad.Interop.Dto;
using Prisarix.Extensions;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.RayTracing;

/// <summary>Converts a CAD plan contour into a simple planar footprint.</summary>
[Component]
internal sealed class PlanContourFootprintReader : IPlanContourFootprintReader
{
    /// <summary>
    /// Segments with at least this many approximated points are treated as curved and expanded into
    /// those points; a shorter or missing approximation falls back to the start and end points.
    /// </summary>
    private const int CurvedSegmentPointCount = 3;

    public PlanContourFootprintReader(
        Interop.NativeComponent.ICwCadDrawManager drawService,
        Interop.NativeComponent.IAcadDBSetter acadDBSetter,
        ICadScaleService cadScaleService)
    {
        Guard.ThrowIf.Argument.IsNull(drawService, nameof(drawService));
        Guard.ThrowIf.Argument.IsNull(acadDBSetter, nameof(acadDBSetter));
        Guard.ThrowIf.Argument.IsNull(cadScaleService, nameof(cadScaleService));

        _drawService = drawService;
        _acadDBSetter = acadDBSetter;
        _cadScaleService = cadScaleService;
    }

    /// <inheritdoc />
    public ObstacleFootprint2d? TryRead(IAreaObjectShadowComplex shadowComplex, Point3d basePoint)
    {
        Guard.ThrowIf.Argument.IsNull(shadowComplex, nameof(shadowComplex));
        if (!shadowComplex.IsPlanar)
        {
            return null;
        }

        double bottomZ = shadowComplex.ShadowBottomMm;
        double topZ = shadowComplex.ShadowTopMm;
        // A zero or negative height range has no volume to extrude, so no footprint is made.
        if (topZ <= bottomZ)
        {
            return null;
        }

        try
        {
            if (_drawService.GetPolylineSegments(out ContourSegment[] segments, shadowComplex.GetPlanContourId()) != ErrCode.Ok ||
                segments.Length == 0)
            {
                return null;
            }

            List<Point3d> points = CollectPoints(segments, basePoint);
            return BuildFootprint(points, bottomZ, topZ);
        }
        catch (Exception exc)
        {
            Studio.Utils.ExceptionLogger.Log(exc);
            return null;
        }
    }

    private List<Point3d> CollectPoints(ContourSegment[] segments, Point3d basePoint)
    {
        // Fetched once and used to scale every point of the contour.
        int paperId = _acadDBSetter.GetCurrentPaperId();
        List<Point3d> points = new();
        foreach (ContourSegment segment in segments)
        {
            Point3d[]? approximatedPoints = segment.AproximatedPoints;
            if (approximatedPoints != null && approximatedPoints.Length >= CurvedSegmentPointCount)
            {
                foreach (Point3d point in approximatedPoints)
                {
                    AddPoint(points, ToModel(point, paperId, basePoint));
                }

                continue;
            }

            AddPoint(points, ToModel(segment.StartPoint, paperId, basePoint));
            AddPoint(points, ToModel(segment.EndPoint, paperId, basePoint));
        }

        return points;
    }

    private Point3d ToModel(Point3d point, int paperId, Point3d basePoint)
    {
        Point3d modelPoint = _cadScaleService.GetPointScaledToModel(paperId, point);
        // Points are shifted so the base point becomes the origin, and Z is set to 0 because
        // heights travel separately in the footprint.
        return new Point3d(modelPoint.X - basePoint.X, modelPoint.Y - basePoint.Y, 0);
    }

    private static void AddPoint(List<Point3d> points, Point3d point)
    {
        // Only consecutive duplicates are dropped, within 1e-5 in X and Y, so the shared end and
        // start of adjacent segments appear once.
        if (points.Count > 0 && IsSamePoint(points[points.Count - 1], point))
        {
            return;
        }

        points.Add(point);
    }

    private static bool IsSamePoint(Point3d first, Point3d second) => first.X.EqualsWithEpsilon(second.X, 1e-5) && first.Y.EqualsWithEpsilon(second.Y, 1e-5);

    private static ObstacleFootprint2d? BuildFootprint(List<Point3d> points, double bottomZ, double topZ)
    {
        // The contour must return to its first point, and the repeated closing point is removed: a
        // square given as four segments from (0,0) yields five points after deduplication, then
        // four vertices.
        if (points.Count > 1 && IsSamePoint(points[0], points[points.Count - 1]))
        {
            points.RemoveAt(points.Count - 1);
        }
        else
        {
            return null;
        }

        // Fewer than three distinct vertices enclose no area.
        if (points.Count < 3)
        {
            return null;
        }

        var edges = Collections.WriteProtected.Constant.List.ConstantList.CreateBuilder<WallSegment2d>(points.Count);
        for (int index = 0; index < points.Count; index++)
        {
            Point3d start = points[index];
            // The modulo wraps the last edge back to the first vertex, closing the contour.
            Point3d end = points[(index + 1) % points.Count];
            edges.Add(new WallSegment2d(start.X, start.Y, end.X, end.Y, bottomZ, topZ));
        }

        return new ObstacleFootprint2d(edges.MoveToConstant(), bottomZ, topZ);
    }

    private readonly Interop.NativeComponent.ICwCadDrawManager _drawService;
    private readonly Interop.NativeComponent.IAcadDBSetter _acadDBSetter;
    private readonly ICadScaleService _cadScaleService;
}
