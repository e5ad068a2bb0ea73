/*
 * Maps a linear CDS product onto a new repository repeater built from the repository product of
 * its graphic product and from its length.
 */
using System;
using Eldeza.Api.Model.Cds;
using Eldeza.Api.Repository;
using Eldeza.ModelsRepository.Connection;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Cds.Core.Mapping;

internal sealed class LinearProductMap : ProductMap
{
    public LinearProductMap(ICdsLinearProduct cdsProduct, ProductsMap productsMap) : base(cdsProduct)
    {
        // The graphic product is resolved through the shared ProductsMap, so it gets the same map
        // the publish model uses, and that map must be mapped before MapNew runs.
        GraphicProduct = productsMap.GetOrAdd(cdsProduct.GraphicProduct);
        Length = cdsProduct.Length.Value;
    }

    private ProductMap GraphicProduct { get; }
    private Length Length { get; }

    public override void MapNew(RepositoryWriteAccess access)
    {
        if (!GraphicProduct.IsMapped)
        {
            throw new Exception($"GraphicProduct {GraphicProduct.CdsProduct} is not mapped");
        }

        Map(new ApiRepeaterFactory().CreateRepeater(access, GraphicProduct.Product, Length));
    }
}
