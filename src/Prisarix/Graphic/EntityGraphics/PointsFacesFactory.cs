/*
 * Generates count-prefixed face indices for a vertex list that is cut into consecutive groups of a
 * fixed size, so that no two faces share a vertex.
 */
using System;
using System.Collections.Generic;
using Prisarix.Utils.Point3d;

namespace Prisarix.Graphic.EntityGraphics;

public static class PointsFacesFactory
{
    public static IReadOnlyList<int> Create4PointsFacesFromVertices(IReadOnlyList<Point3d> vertices)
    {
        return CreateCustomPointsFacesFromVertices(vertices, 4);
    }

    public static IReadOnlyList<int> Create3PointsFacesFromVertices(IReadOnlyList<Point3d> vertices)
    {
        return CreateCustomPointsFacesFromVertices(vertices, 3);
    }

    public static IReadOnlyList<int> CreateCustomPointsFacesFromVertices(IReadOnlyList<Point3d> vertices,
        int pointsFacesNumber)
    {
        var verticesCount = vertices.Count;
        // Throws when the vertices cannot be split evenly; for example, 7 vertices with a face
        // size of 3 are rejected.
        if (verticesCount % pointsFacesNumber != 0)
        {
            throw new ArgumentException($"{nameof(verticesCount)} % {nameof(pointsFacesNumber)} == 0, {nameof(verticesCount)} = {verticesCount}, {nameof(pointsFacesNumber)} = {pointsFacesNumber}");
        }

        // Each face takes one count plus pointsFacesNumber indices; for example, 6 vertices with a
        // face size of 3 give [3,0,1,2,3,3,4,5].
        var faces = new List<int>(verticesCount + verticesCount / pointsFacesNumber);

        for (var i = 0; i < verticesCount; i += pointsFacesNumber)
        {
            faces.Add(pointsFacesNumber);

            for (var j = 0; j < pointsFacesNumber; j++)
            {
                faces.Add(i + j);
            }
        }

        return faces;
    }
}
