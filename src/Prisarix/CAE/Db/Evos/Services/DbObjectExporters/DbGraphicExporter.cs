/*
 * Turns the shell entities of a graphic provider's view into mesh graphics for exchange products.
 * ExportProductGraphic adds one instance per entity to an existing product.
 * GetOrCreateGraphicProduct builds a separate graphic product, keys it by a hash of all entity
 * meshes, and caches it in the publish context, so providers with identical geometry reuse one
 * product. In both paths each instance gets the product name and a sequential object id.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using Evos.Api.Model;
using Evos.Api.Model.Graphic;
using Evos.Api.Model.PredefinedFamilies;
using Prisarix.CAE.Db.Evos.Interface;
using Prisarix.Graphic.Interfaces;
using Prisarix.Guard;
using Prisarix.Platform.Localization;

namespace Prisarix.CAE.Db.Evos.Services.DbObjectExporters;

public static class DbGraphicExporter
{
    /// <summary>
    /// Resolved once, when the type is initialized, and used as the name when the provider has no
    /// 3D view name.
    /// </summary>
    private static readonly string DefaultGraphicName = LocalizationManager.Localize(PlatformLocalizationDictionary.БезИмени);

    public static void ExportProductGraphic(IDbGraphicProvider graphicProvider, INewExchangeProduct dbObjectProduct, IPublishContext publishContext)
    {
        IGraphicView graphicView = MeshGraphicHelper.GetGraphicView(graphicProvider);
        if (graphicView == null)
        {
            return;
        }

        for (int entityIndex = 0; entityIndex < graphicView.Entities.Count; entityIndex++)
        {
            Prisarix.Graphic.EntityGraphics.IShellEntity? entity = graphicView.Entities[entityIndex];

            MeshGraphic entityMeshGraphic = MeshGraphicCreator.CreateFromShellEntity(entity);

            // Each entity becomes its own instance on dbObjectProduct, and its mesh is rebuilt
            // with the entity's transformed color.
            IExchangeProductInstance productInstance = publishContext.ModelBuilder.GraphicsBuilder.AddGraphicToProductAsInstance(dbObjectProduct, new MeshGraphic(entityMeshGraphic.Vertices, entityMeshGraphic.Faces, MeshGraphicHelper.TransformColor(entity.Color)));
            productInstance.KeyProperties.SetValue(EvosFamilies.ProductName.Name, graphicProvider.Db3dView?.DbName ?? "Empty");
            // Object ids are one-based hex in the Guid's last digits. Index 0 gives 1, padded to
            // 00000000-0000-0000-0000-000000000001, and index 10 gives B, so that Guid ends in
            // 00B.
            productInstance.KeyProperties.SetValue(GraphicFamilies.ModelObjectId.ObjectId, new Guid((entityIndex + 1).ToString("X").PadLeft(32, '0')));
        }
    }

    public static INewExchangeProduct? GetOrCreateGraphicProduct(IDbGraphicProvider graphicProvider, IPublishContext publishContext, IEvosPublisher publisher)
    {
        ThrowIf.Argument.IsNull(publisher, nameof(publisher));
        ThrowIf.Argument.IsNull(publishContext, nameof(publishContext));
        ThrowIf.Argument.IsNull(graphicProvider, nameof(graphicProvider));

        List<HashedGraphicEntry>? hashedGraphicEntries = HashedMeshGraphicCreator.CreateByGraphicProvider(graphicProvider);
        if (hashedGraphicEntries == null)
        {
            return null;
        }

        // The key covers mesh geometry only; entity colors do not enter it.
        Guid graphicHash = CombineGuids(hashedGraphicEntries);

        // The cache is fetched with this publisher as owner, so a hit means a product was already
        // built in this context for identical geometry.
        Dictionary<Guid, INewExchangeProduct> graphicCache = publishContext.ExportCache.GetOrAdd<Guid, INewExchangeProduct>(publisher, "");

        if (graphicCache.TryGetValue(graphicHash, out INewExchangeProduct? existingProduct))
        {
            return existingProduct;
        }

        // Parts keep the view's entity order, not the sorted order used for the hash, so instance
        // i lines up with hashedGraphicEntries[i].
        List<HashedMeshGraphic> hashedMeshGraphics = hashedGraphicEntries.Select(entry => entry.Graphic).ToList();

        INewExchangeProduct graphicProduct = publishContext.ModelBuilder.NewProduct();
        IReadOnlyList<IExchangeProductInstance> productInstances = publishContext.ModelBuilder.GraphicsBuilder.AddGraphicParts(graphicProduct, hashedMeshGraphics);
        graphicProduct.KeyProperties.SetValue(GraphicFamilies.GraphicHashCode.HashCode, graphicHash);

        string productName = graphicProvider.Db3dView?.DbName ?? DefaultGraphicName;
        graphicProduct.Properties.SetValue(EvosFamilies.ProductName.Name, productName);

        int instanceIndex = 0;
        foreach (IExchangeProductInstance productInstance in productInstances)
        {
            productInstance.KeyProperties.SetValue(EvosFamilies.ProductName.Name, productName);
            productInstance.KeyProperties.SetValue(GraphicFamilies.ModelObjectId.ObjectId, new Guid((instanceIndex + 1).ToString("X").PadLeft(32, '0')));

            // A color is set only for instances that have a matching entry; any further instances
            // from AddGraphicParts get no color here.
            if (instanceIndex < hashedGraphicEntries.Count)
            {
                productInstance.KeyProperties.SetValue(EvosFamilies.StaticGraphicCompressible.Color, MeshGraphicHelper.TransformColor(hashedGraphicEntries[instanceIndex].EntityColor));
            }

            instanceIndex++;
        }

        // The product is cached only after it is fully built, so a later call with the same
        // geometry returns it from the check above.
        graphicCache.Add(graphicHash, graphicProduct);

        return graphicProduct;
    }

    private static Guid CombineGuids(List<HashedGraphicEntry> guids)
    {
        // Sorting makes the key independent of entity order: hashes A and B give the same key in
        // either order.
        IOrderedEnumerable<HashedGraphicEntry> orderedEntries = guids.OrderBy(entry => entry.Graphic.Hash);

        using MemoryStream hashStream = new MemoryStream();
        foreach (HashedGraphicEntry entry in orderedEntries)
        {
            hashStream.Write(entry.Graphic.Hash.ToByteArray());
        }

        // Two entities give 32 bytes of concatenated hashes, which MD5 reduces to the 16 bytes a
        // Guid needs.
        return new Guid(MD5.HashData(hashStream.ToArray()));
    }
}
