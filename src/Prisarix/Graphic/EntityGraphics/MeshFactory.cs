/*
 * Builds a mesh from a flat vertex list in which each consecutive group of N vertices forms one
 * face. PointsFacesFactory produces the count-prefixed face indices, and SharedVerticesMeshFactory
 * then merges coinciding vertices and drops faces that collapse. The vertex count must be a
 * multiple of N.
 */
using System.Collections.Generic;
using Prisarix.Utils.Point3d;

namespace Prisarix.Graphic.EntityGraphics;

public static class MeshFactory
{
    public static IMesh CreateFrom4PointsFaces(IReadOnlyList<Point3d> vertices)
    {
        Guard.ThrowIf.Argument.IsNull(vertices);

        return CreateFromCustomNumberPointsFaces(vertices, 4);
    }

    public static IMesh CreateFrom3PointsFaces(IReadOnlyList<Point3d> vertices)
    {
        Guard.ThrowIf.Argument.IsNull(vertices);      
        
        return CreateFromCustomNumberPointsFaces(vertices, 3);
    }

    public static IMesh CreateFromCustomNumberPointsFaces(IReadOnlyList<Point3d> vertices, int pointsFacesNumber)
    {
        IReadOnlyList<int> faces = PointsFacesFactory.CreateCustomPointsFacesFromVertices(vertices, pointsFacesNumber);

        return SharedVerticesMeshFactory.ToSharedVerticesMesh(vertices, faces);
    }
}
