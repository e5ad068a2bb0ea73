/*
 * Projects a mesh's border polylines, as seen along a plane's normal, onto that plane, and can
 * merge the projections into one union outline. The border polylines are found on the first
 * GetProjectionToPlane call and projected one by one. GetExternalOutlineProjectionToPlane builds
 * on that cached result.
 */
using System.Collections.Generic;
using Prisarix.Graphic.Geometry;
using Prisarix.Graphic.Geometry.PolygonClipper;
using Prisarix.Graphic.TriangulatedMesh;
using Prisarix.Utils.Geometry3d;

namespace Prisarix.Graphic.TriangulatedMeshToolkit;

public sealed class TriangulatedMeshToPlaneProjection
{
    public TriangulatedMeshToPlaneProjection(
        TriangulatedMesh3D mesh3D,
        Plane3D plane)
    {
        _planeProjection = new Polyline3DToPlaneProjection(plane);
        // Both helpers get the same plane, so the borders are found and projected for one view
        // direction. Constructing them does no mesh work; the border search waits for the first
        // projection request.
        _borderPolylines = new BorderPolylinesFromTriangulatedMesh(mesh3D, plane);
    }

    /// <summary>
    /// Projected border polylines are computed once and cached.
    /// </summary>
    public IReadOnlyList<Polyline3d> GetProjectionToPlane()
    {
        if (_projectionToPlane == null)
        {
            var polylines = _borderPolylines.BordersPolylines;
            var projectionPolylines = new List<Polyline3d>(polylines.Count);
            // The output keeps the input order, with one projected polyline per border polyline.
            for(var i=0; i<polylines.Count; i++)
            {
                var polyline = polylines[i];
                projectionPolylines.Add(_planeProjection.GetProjectionToPlane(polyline));
            }

            _projectionToPlane = projectionPolylines;
        }

        return _projectionToPlane;
    }

    /// <summary>
    /// Not cached: each call runs the union over the cached projections again.
    /// </summary>
    public IReadOnlyList<Polyline3d> GetExternalOutlineProjectionToPlane()
    {
        var unionClipper = new UnionPolygonClipper(GetProjectionToPlane());
        return unionClipper.GetUnionResult();
    }

    private readonly BorderPolylinesFromTriangulatedMesh _borderPolylines;
    private IReadOnlyList<Polyline3d>? _projectionToPlane;
    private readonly Polyline3DToPlaneProjection _planeProjection;
}
