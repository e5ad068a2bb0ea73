/*
 * Converts a shell entity's triangulated mesh into a MeshGraphic. Faces are turned into triangle
 * indices, vertices and faces pass through TriangulatedMeshNormalizer, and the normalized points
 * and the entity color are then transformed for the exchange model. If the normalizer produces
 * null vertices or faces, the method throws InvalidOperationException.
 */
using System;
using System.Linq;
using Evos.Api.Model.Graphic;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Graphic.TriangulatedMesh;

namespace Prisarix.CAE.Db.Evos.Services.DbObjectExporters;

internal static class MeshGraphicCreator
{
    public static MeshGraphic CreateFromShellEntity(IShellEntity entity)
    {
        var triangulatedMesh = entity.Mesh;

        var verticies = triangulatedMesh.Verticies;
        var faces = ShellEntityFacesToTriangulatedFaces.CreateIndices(triangulatedMesh.Faces);

        var triangulatedMeshNormalizer = new TriangulatedMeshNormalizer(verticies, faces);

        if (triangulatedMeshNormalizer.NormalizedVerticies == null ||
            triangulatedMeshNormalizer.NormalizedFaces == null)
        {
            throw new InvalidOperationException("Mesh normalizer must not be null");
        }

        return new MeshGraphic(MeshGraphicHelper.TransformPoints(triangulatedMeshNormalizer.NormalizedVerticies),
            triangulatedMeshNormalizer.NormalizedFaces.ToList(),
            MeshGraphicHelper.TransformColor(entity.Color));
    }
}
