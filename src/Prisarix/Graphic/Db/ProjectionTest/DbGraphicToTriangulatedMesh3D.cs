/*
 * Builds triangulated meshes from the shell entities of a graphic view, either one mesh per entity
 * or one glued mesh for all entities. Both paths take each entity's vertices and turn its face
 * list into triangle indices with ShellEntityFacesToTriangulatedFaces.CreateIndices. They then
 * pass vertices and indices through TriangulatedMeshNormalizer and build a TriangulatedMesh3D from
 * its output. The glued path offsets each entity's indices so they still point at the right vertex
 * in the combined list.
 */
using System.Collections.Generic;
using Prisarix.Extensions;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Graphic.Interfaces;
using Prisarix.Graphic.TriangulatedMesh;
using Prisarix.Utils.Point3d;

namespace Prisarix.Graphic.Db.ProjectionTest;

public sealed class DbGraphicToTriangulatedMesh3D
{
    private readonly IGraphicView _graphicView;

    public DbGraphicToTriangulatedMesh3D(IGraphicView graphicView)
    {
        Guard.ThrowIf.Argument.IsNull(graphicView, nameof(graphicView));
        _graphicView = graphicView;
    }

    /// <summary>
    /// With glueParts false the list holds one mesh per entity; with true it holds exactly one
    /// mesh, even when the view has no entities.
    /// </summary>
    public IReadOnlyList<TriangulatedMesh3D> TriangulatedMeshes(bool glueParts)
    {
        if (!glueParts)
            return TriangulatedMeshesByParts();

        return TriangulatedMeshesGlueParts();
    }

    private IReadOnlyList<TriangulatedMesh3D> TriangulatedMeshesGlueParts()
    {
        var meshes = new List<TriangulatedMesh3D>();

        var gluedVertices = new List<Point3d>();
        var allFaces = new List<int>();

        foreach (IShellEntity entity in _graphicView.Entities)
        {
            var verticies = entity.Mesh.Verticies;
            var faces = ShellEntityFacesToTriangulatedFaces.CreateIndices(entity.Mesh.Faces);

            var shiftedFaces = new List<int>(faces.Count);
            // Indices are offset by the vertex count gathered before this entity; for example, if
            // the first entity has 4 vertices, the second entity's index 0 becomes 4. The offset
            // must be read before the AddRange below, or each entity would be shifted past its own
            // vertices.
            faces.ForEach(face => { shiftedFaces.Add(face + gluedVertices.Count); });

            gluedVertices.AddRange(verticies);
            allFaces.AddRange(shiftedFaces);
        }

        // Normalization runs once over the combined data, so vertices from different entities are
        // handled together rather than per part.
        var normalizer = new TriangulatedMeshNormalizer(gluedVertices, allFaces);
        var mesh = new TriangulatedMesh3D(normalizer.NormalizedVerticies, normalizer.NormalizedFaces);
        meshes.Add(mesh);

        return meshes;
    }

    private IReadOnlyList<TriangulatedMesh3D> TriangulatedMeshesByParts()
    {
        var meshes = new List<TriangulatedMesh3D>();
        foreach (IShellEntity entity in _graphicView.Entities)
        {
            var verticies = entity.Mesh.Verticies;
            var faces = ShellEntityFacesToTriangulatedFaces.CreateIndices(entity.Mesh.Faces);

            var normalizer = new TriangulatedMeshNormalizer(verticies, faces);

            var mesh = new TriangulatedMesh3D(normalizer.NormalizedVerticies, normalizer.NormalizedFaces);
            meshes.Add(mesh);
        }

        return meshes;
    }
}
