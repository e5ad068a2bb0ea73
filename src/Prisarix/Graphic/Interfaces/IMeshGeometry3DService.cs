/*
 * Turns Point3d vertices, a base point and an index list into WPF mesh data: a complete
 * MeshGeometry3D, or only its Point3D positions or its indices.
 */
using System.Collections.Generic;
using System.Windows.Media.Media3D;
using Prisarix.Utils.Point3d;

namespace Prisarix.Graphic.Interfaces;

public interface IMeshGeometry3DService
{
    public MeshGeometry3D CreateMeshGeometry3D(Point3d basePoint, IEnumerable<Point3d> vertices, IReadOnlyList<int> indexArray);
    public Point3D[] CreatePositions(Point3d basePoint, IReadOnlyList<Point3d> vertices);
    public IReadOnlyList<int> CreateIndices(IReadOnlyList<int> indexArray);
}
