/*
 * Pairs a set of meshes with a plane and an outline flag, and exposes their projection as an image
 * for a property grid.
 */
using System.Collections.Generic;
using Prisarix.Graphic.Geometry;
using Prisarix.Graphic.TriangulatedMesh;
using Prisarix.Kit.ImageContainer;
using Prisarix.Studio.Drawing;
using Prisarix.Utils;
using Prisarix.Utils.Geometry3d;
using Prisarix.Utils.Point3d;
using Prisarix.Extensions;

namespace Prisarix.Graphic.Db.ProjectionTest;

internal sealed class GraphicProjectionToPlane
{
    private readonly Plane3D _plane3D;
    private readonly IReadOnlyList<TriangulatedMesh3D> _meshes;
    private readonly bool _externProjection;

    public GraphicProjectionToPlane(IReadOnlyList<TriangulatedMesh3D> meshes, Plane3D plane3D, bool externProjection)
    {
        _plane3D = plane3D;
        _externProjection = externProjection;
        _meshes = meshes;
    }

    /// <summary>
    /// Each read builds a new generator and renders again, so the image is recomputed on every
    /// access.
    /// </summary>
    public IImageSource PropertyGridImage => new GraphicProjectionBitmapGenerator(_meshes, _plane3D, _externProjection).Generate();
}
