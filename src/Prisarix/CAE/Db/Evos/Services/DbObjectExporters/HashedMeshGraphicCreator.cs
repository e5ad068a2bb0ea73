/*
 * Builds one hashed mesh entry per shell entity of a provider's graphic view, in the view's entity
 * order, or returns null when there is no view. The hash is computed from vertices and faces
 * alone, so the entity's color is carried beside it in each entry.
 */
using System.Collections.Generic;
using Evos.Api.Model.Graphic;
using Prisarix.Graphic.Interfaces;

namespace Prisarix.CAE.Db.Evos.Services.DbObjectExporters;

internal static class HashedMeshGraphicCreator
{
    public static List<HashedGraphicEntry>? CreateByGraphicProvider(IDbGraphicProvider graphicProvider)
    {
        IGraphicView? graphicView = MeshGraphicHelper.GetGraphicView(graphicProvider);
        if (graphicView == null)
        {
            return null;
        }

        List<HashedGraphicEntry> hashedGraphicEntries = new List<HashedGraphicEntry>();
        foreach (Prisarix.Graphic.EntityGraphics.IShellEntity entity in graphicView.Entities)
        {
            MeshGraphic meshGraphic = MeshGraphicCreator.CreateFromShellEntity(entity);

            HashedMeshGraphic hashedMeshGraphic = CompressedMeshGraphicCreator.CreateHashedMeshGraphic(meshGraphic.Vertices, meshGraphic.Faces);

            hashedGraphicEntries.Add(new HashedGraphicEntry(hashedMeshGraphic, entity.Color));
        }

        return hashedGraphicEntries;
    }
}
