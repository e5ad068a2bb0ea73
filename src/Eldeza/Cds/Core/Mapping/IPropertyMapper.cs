/*
 * Contract for mapping property value maps onto a product or product instance, with Prepare and
 * Clear calls that take a product.
 */
using Eldeza.ModelsRepository.Products;

namespace Eldeza.Cds.Core.Mapping
{
    internal interface IPropertyMapper
    {
        void Prepare(IProduct product);
        bool TryMap(IProductInstance productInstance, PropertyValuesMap valuesMap, bool mapAll = false);
        bool TryMap(IProduct product, PropertyValuesMap valuesMap, bool mapAll = false);
        void Clear(IProduct product);
    }
}
