/*
 * Creates at most one ProductMap per CDS product, using LinearProductMap for the CdsLinearProduct
 * type and a plain ProductMap for any other product.
 */
using System.Collections.Generic;
using Eldeza.Api.Model.Cds;
using Prisarix.Extensions;

namespace Eldeza.Cds.Core.Mapping;

internal sealed class ProductsMap
{
    private readonly Dictionary<ICdsProduct, ProductMap> _productsMap = new();

    public ProductMap GetOrAdd(ICdsProduct product)
    {
        return _productsMap.GetOrAdd(product, () => CreateProductMap(product));
    }
    
    private ProductMap CreateProductMap(ICdsProduct product)
    {
        switch (product)
        {
            case CdsLinearProduct linearProduct:
                // The linear map receives this cache so that it can resolve its graphic product
                // through the same maps.
                return new LinearProductMap(linearProduct, this);
            default:
                return new ProductMap(product);
        }
    }
}
