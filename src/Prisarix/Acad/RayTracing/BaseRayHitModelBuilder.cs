/*
 * Fills a RayHitModelParts from one contour layer, with every coordinate shifted so the given base
 * point becomes the origin. Opaque layers contribute walls built from the contour, layers that
 * exclude the work surface contribute an excluded footprint, and each shadow complex found inside
 * the contour becomes an obstacle. An obstacle's 3D model is passed as a delegate that, when
 * invoked, reads the object's mesh from the CAD draw service and scales it to model units.
 */
using System;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Graphic.Interfaces;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using System.Linq;
using System.Windows;
using System.Windows.Media.Media3D;
using Prisarix.Extensions;


namespace Prisarix.Acad.RayTracing;

/// <summary>
/// Собирает плоские сегменты препятствий для быстрого луча и лениво строит трехмерные объекты для просмотра.
/// </summary>
public abstract class BaseRayHitModelBuilder
{
    private readonly ICwCadDrawManager _drawService;
    private readonly IMeshGeometry3DService _meshGeometry3DService;
    private readonly IAcadDBSetter _acadDBSetter;
    private readonly ICadScaleService _cadScaleService;
    private readonly IPlanContourFootprintReader _planContourReader;
    /// <summary>
    /// One material instance shared by every mesh this builder creates.
    /// </summary>
    private readonly DiffuseMaterial _defaultMaterial = new DiffuseMaterial();

    protected BaseRayHitModelBuilder(
        ICwCadDrawManager drawService,
        IMeshGeometry3DService meshGeometry3DService,
        IAcadDBSetter acadDBSetter,
        ICadScaleService cadScaleService,
        IPlanContourFootprintReader planContourReader)
    {
        Guard.ThrowIf.Argument.IsNull(drawService);
        Guard.ThrowIf.Argument.IsNull(meshGeometry3DService);
        Guard.ThrowIf.Argument.IsNull(acadDBSetter);
        Guard.ThrowIf.Argument.IsNull(cadScaleService);
        Guard.ThrowIf.Argument.IsNull(planContourReader);

        _drawService = drawService;
        _meshGeometry3DService = meshGeometry3DService;
        _acadDBSetter = acadDBSetter;
        _cadScaleService = cadScaleService;
        _planContourReader = planContourReader;
    }

    protected void AddLayerGeometry(RayHitLayer layer, Point3d basePoint, RayHitModelParts parts)
    {
        Guard.ThrowIf.Argument.IsNull(layer);
        Guard.ThrowIf.Argument.IsNull(parts);

        if (!layer.IsTransparent)
        {
            AddWalls(layer, basePoint, parts);
        }

        AddExcludedArea(layer, basePoint, parts);

        // Queries shadow complexes inside the layer contour; OfType drops any result that does not
        // implement that interface.
        var shadowObjects = layer.Contour.Net.ModelAreaData.GetObjectsInsideArea(layer.Contour, typeof(IAreaObjectShadowComplex), true).OfType<IAreaObjectShadowComplex>();
        foreach (var shadowObject in shadowObjects)
        {
            // The 2D footprint is read only when the parts build a planar view; otherwise a null
            // footprint is passed along with the geometry delegate.
            ObstacleFootprint2d footprint = parts.BuildsPlanarView ? _planContourReader.TryRead(shadowObject, basePoint) : null!;
            parts.AddObstacle(footprint, () => GetGeometry(shadowObject, basePoint));
        }
    }

    private static void AddExcludedArea(RayHitLayer layer, Point3d mainBase, RayHitModelParts parts)
    {
        if (!layer.ExcludesWorkSurface)
        {
            return;
        }

        // Contour points are flattened to Z = 0 and the footprint spans 0 to the layer height; a
        // null from TryFromContour for a degenerate contour is passed on unchanged.
        var contourPoints = layer.Contour.CurvePnts
            .Select(p => new Point3d(p.X - mainBase.X, p.Y - mainBase.Y, 0.0))
            .ToList();
        parts.AddExcludedArea(ObstacleFootprint2d.TryFromContour(contourPoints, 0.0, layer.HeightMm));
    }

    private void AddWalls(RayHitLayer layer, Point3d mainBase, RayHitModelParts parts)
    {
        // Both the wall model and the wall segments come from the same shifted floor outline and
        // layer height.
        var floor2d = layer.Contour.CurvePnts.Select(p => new Point(p.X - mainBase.X, p.Y - mainBase.Y)).ToList();
        parts.AddWalls(WallBuilder.CreateWall(floor2d, layer.HeightMm), WallBuilder.CreateWallSegments(floor2d, layer.HeightMm));
    }

    private Model3D GetGeometry(IAreaObjectShadowComplex shadowComplex, Point3d basePoint)
    {
        try
        {
            _drawService.GetWiseObject3DGeometry(shadowComplex.GetShadowObjectId(), out Point3d[] vertices, out int[] indexArray);
            Guard.ThrowIf.Variable.IsNull(vertices);
            Guard.ThrowIf.Variable.IsNull(indexArray);

            int paperId = _acadDBSetter.GetCurrentPaperId();
            // Select is deferred, so the per-vertex scaling runs when the mesh service enumerates
            // the sequence, using the paper id read once above.
            var cadScaledVertices = vertices.Select(v => _cadScaleService.GetPointScaledToModel(paperId, v));

            var newGeometry = new GeometryModel3D
            {
                Geometry = _meshGeometry3DService.CreateMeshGeometry3D(basePoint, cadScaledVertices, indexArray),
                Material = _defaultMaterial
            };
            return newGeometry;
        }
        catch (Exception)
        {
            return new GeometryModel3D();
        }
    }
}
