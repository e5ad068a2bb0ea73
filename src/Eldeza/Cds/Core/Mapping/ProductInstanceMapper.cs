/*
 * Matches a CDS product instance to one of the repository instances that the nested instance cache
 * returns for it.
 */
using Eldeza.Api.Repository;
using Eldeza.Cds.Core.Publisher;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.Cds.Core.Mapping;

internal sealed class ProductInstanceMapper : IProductInstanceMapper
{
    private readonly PropertyComparator.IPropertyMapComparator _propertyMapComparator;

    public ProductInstanceMapper(PropertyComparator.IPropertyMapComparator propertyMapComparator)
    {
        Guard.ThrowIf.Argument.IsNull(propertyMapComparator);
        _propertyMapComparator = propertyMapComparator;
    }

    public bool TryMap(NestedInstanceCache nestedInstanceCache, ProductInstanceMap productInstanceMap,
        IPropertyMapper propertyMapper)
    {
        Guard.ThrowIf.Argument.IsNull(nestedInstanceCache);
        Guard.ThrowIf.Argument.IsNull(productInstanceMap);

        var productIntances =
            nestedInstanceCache.GetInstancesForProject(productInstanceMap.CdsProductInstance);

        // Takes the first candidate that meets three conditions: its key properties all map, the
        // mapped key values compare equal, and its product is the very same object as the
        // repository product of this instance's product map. If that product map is unmapped, the
        // last check throws.
        for (var i = 0; i < productIntances.Count; i++)
        {
            var productInstance = productIntances[i];
            if (propertyMapper.TryMap(productInstance, productInstanceMap.KeyPropertiesMap) &&
                _propertyMapComparator.IsPropertyMapEqual(productInstanceMap.KeyPropertiesMap) &&
                ReferenceEquals(productInstanceMap.Product.Product, productInstance.Product))
            {
                productInstanceMap.Map(productInstance);
                return true;
            }
        }

        // No candidate matched, which includes an empty list, so any earlier match is cleared.
        productInstanceMap.ResetMap();
        return false;
    }
}
