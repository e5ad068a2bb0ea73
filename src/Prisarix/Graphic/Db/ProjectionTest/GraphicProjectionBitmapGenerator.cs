/*
 * Draws the projection of triangulated meshes onto a plane into a 400 by 400 bitmap. Each mesh is
 * projected with TriangulatedMeshToPlaneProjection, either fully or as its external outline. In
 * outline mode, the outlines of all meshes are then united by UnionPolygonClipper. The bounding
 * box of the resulting polylines sets a scale and an offset that fit the drawing into the image.
 * Only the X and Y of projected points are used, and Y is flipped so larger values appear higher.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Prisarix.Extensions;
using Prisarix.Graphic.Geometry;
using Prisarix.Graphic.Geometry.PolygonClipper;
using Prisarix.Graphic.TriangulatedMesh;
using Prisarix.Graphic.TriangulatedMeshToolkit;
using Prisarix.Kit.ImageContainer;
using Prisarix.Studio.Drawing;
using Prisarix.Utils;
using Prisarix.Utils.Geometry3d;
using Prisarix.Utils.Point3d;

namespace Prisarix.Graphic.Db.ProjectionTest;

public sealed class GraphicProjectionBitmapGenerator
{
    private readonly IReadOnlyList<TriangulatedMesh3D> _meshes;
    private readonly Plane3D _plane;
    private readonly bool _externOutline;
    private readonly DrawPen _redPen = new(CwColors.Red);

    /// <summary>
    /// Target extent in pixels; it sets the scale in GetScaleFactor and the flip height in
    /// PointConverter.
    /// </summary>
    private const double ImageSize = 400;

    public GraphicProjectionBitmapGenerator(IReadOnlyList<TriangulatedMesh3D> meshes, Plane3D plane, bool externOutline = false)
    {
        _meshes = meshes;
        _plane = plane;
        _externOutline = externOutline;
    }

    public IImageSource Generate()
    {
        var projectionPolylines = GetProjectionPolylines();
        var gBoundBox = GetBoundBox(projectionPolylines);
        var scaleFactor = GetScaleFactor(gBoundBox);
        // Moves the box's minimum corner to the origin; with Min (-5, 2) and scale 2 the base is
        // (10, -4), so the point (-5, 2) maps to 0 before the Y flip.
        var basePoint = new PointF((float)-(gBoundBox.Min.X * scaleFactor), (float)-(gBoundBox.Min.Y * scaleFactor));

        var pointConverter = new PointConverter(scaleFactor, basePoint, ImageSize);

        using var bitmapDrawContext = new BitmapDrawContext(400, 400);
        bitmapDrawContext.Clear(CwColors.White);

        foreach ( var polyline in projectionPolylines)
        {
            // Closed polylines are drawn in black and open ones in red, so unclosed outlines stand
            // out.
            var pen = polyline.IsClosed ? DrawPens.Black : _redPen;
            bitmapDrawContext.DrawPolygon(pen, polyline.Vertices.Select(v => pointConverter.Convert(v)).ToArray());
        }

        return bitmapDrawContext.GetImage();
    }

    private IReadOnlyList<Polyline3d> GetProjectionPolylines()
    {
        List<Polyline3d> projectionPolylines = _meshes.SelectMany(GetProjectionPolylines).ToList();
        // In outline mode each mesh yields its outline, and the union merges overlapping outlines
        // of different meshes into one result.
        if (!_externOutline)
            return projectionPolylines;

        var clipper = new UnionPolygonClipper(projectionPolylines);
        return clipper.GetUnionResult();
    }

    private IReadOnlyList<Polyline3d> GetProjectionPolylines(TriangulatedMesh3D mesh)
    {
        var projection = new TriangulatedMeshToPlaneProjection(mesh, _plane);
        if (!_externOutline)
            return projection.GetProjectionToPlane();

        return projection.GetExternalOutlineProjectionToPlane();
    }

    /// <summary>
    /// Uses the larger of width and height so the aspect ratio is kept and the longer side fills
    /// the image: width 20, height 10 gives 400 / 20 = 20. A non-positive extent, such as a single
    /// point, falls back to a scale of 1.
    /// </summary>
    private double GetScaleFactor(BoundBox3d boundBox)
    {
        var xSize = boundBox.Max.X - boundBox.Min.X;
        var ySize = System.Math.Max(boundBox.Max.Y - boundBox.Min.Y, xSize);
        if (ySize <= 0)
            return 1;

        return ImageSize / ySize;
    }

    private BoundBox3d GetBoundBox(IReadOnlyList<Polyline3d> polylines)
    {
        var bBox = new BoundBox3d();
        // Grows one box by each polyline's box; the result covers all polylines.
        polylines.ForEach(pl => { bBox.AddBoundBox(pl.BoundBox3d);});

        return bBox;
    }

    private sealed class PointConverter
    {
        private readonly double _scaleFactor;
        private readonly PointF _basePoint;
        private readonly double _imageYSize;

        public PointConverter(double scaleFactor, PointF basePoint, double imageYSize)
        {
            _scaleFactor = scaleFactor;
            _basePoint = basePoint;
            _imageYSize = imageYSize;
        }

        public PointF Convert(Point3d vertex)
        {
            // x = X * scale + base.X; y = imageSize - (Y * scale + base.Y). The lowest Y lands at
            // the bottom row, and the highest lands at the top when height is the larger extent.
            return new PointF((float) (vertex.X * _scaleFactor + _basePoint.X), (float)(_imageYSize - (vertex.Y * _scaleFactor + _basePoint.Y)));
        }
    }
}
