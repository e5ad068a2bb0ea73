/*
 * Searches the repository's products for one that matches a CDS product, choosing for each
 * candidate whether to compare model ids or key properties. A match maps the product map. When
 * nothing matches, the map is reset, so IsMapped stays false.
 */
using Eldeza.Cds.Core.PropertyComparator;
using Eldeza.Cds.Core.Tools;
using Eldeza.Cds.Core.Tools.Interfaces;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.Cds.Core.Mapping;

internal sealed class ProductMapper : IProductMapper
{
    private readonly PropertyComparator.IPropertyMapComparator _propertyMapComparator;
    private readonly IModelIdSerializer _modelIdSerializer;

    public ProductMapper(
        PropertyComparator.IPropertyMapComparator propertyMapComparator,
        IModelIdSerializer modelIdSerializer)
    {
        Guard.ThrowIf.Argument.IsNull(propertyMapComparator);
        _propertyMapComparator = propertyMapComparator;
        _modelIdSerializer = modelIdSerializer;
    }

    public bool TryMap(RepositoryWriteAccess access, ProductMap productMap, IPropertyMapper propertyMapper)
    {
        Guard.ThrowIf.Argument.IsNull(productMap);
        Guard.ThrowIf.Argument.IsNull(access);
        
        var products = access.GetProducts();

        foreach (var product in products)
        {
            // A CDS product that has a model id is matched only by that id, and key properties are
            // never tried for it, even when no id matches.
            if(productMap.CdsProduct.HasModelId())
            {
                if (TryMapByModelId(productMap, product))
                {
                    return true;
                }

                continue;
            }   
            var result = TryMapByKeyProperties(productMap, propertyMapper, product);
            if (result)
                return true;
        }

        productMap.ResetMap();
        return false;
    }

    private bool TryMapByModelId(ProductMap productMap, IProduct product)
    {
        // The model id is deserialized again on every pass of the loop, once for each repository
        // product compared.
        var proId = _modelIdSerializer.Deserialize(productMap.CdsProduct.ModelId.SerializedValue);
        if (product.ProductId == proId)
        {
            productMap.Map(product);
            return true;
        }

        return false;
    }

    private bool TryMapByKeyProperties(ProductMap productMap, IPropertyMapper propertyMapper, IProduct product)
    {
        // Prepare is a kind of optimization that pre-reads all properties, so subsequent reads don't hit the database
        propertyMapper.Prepare(product);

        // After a key match, all properties are read with mapAll, so one missing property does not
        // stop the rest from being mapped.
        if (propertyMapper.TryMap(product, productMap.KeyPropertiesMap) &&
            _propertyMapComparator.IsPropertyMapEqual(productMap.KeyPropertiesMap))
        {
            productMap.Map(product);
            propertyMapper.TryMap(product, productMap.PropertiesMap, mapAll: true);
            return true;
        }

        return false;
    }
}
