/*
 * Matches CDS property values against the family properties of a repository product or product
 * instance. Prepare builds a ProductFamilyContext for a product and for each of its nested
 * instances, and caches it by object so that later matches do not read the properties again.
 * TryMap resets the values map, then looks up each value by facade id and field id, and it stops
 * at the first failure unless mapAll asks it to continue. Cached contexts stay until Clear, which
 * removes only the product's own entry and leaves its nested instances cached.
 */
using System;
using System.Collections.Generic;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.Cds.Core.Mapping;

internal sealed class PropertyMapper : IPropertyMapper
{
    /// <summary>
    /// Products and product instances share this cache through the IProductInstanceComposition key
    /// type.
    /// </summary>
    private readonly Dictionary<IProductInstanceComposition, ProductFamilyContext> _productFamiliesHash = new();

    public void Prepare(IProduct product)
    {
        // A product that is already prepared returns early, so its nested instances are not
        // visited again either.
        if (_productFamiliesHash.ContainsKey(product))
            return;

        var productFamilyContext = new ProductFamilyContext(product);
        _productFamiliesHash.Add(product, productFamilyContext);

        productFamilyContext.PrepareProperties();

        foreach (var item in product.NestedInstances)
        {
            Prepare(item);
        }
    }

    public void Clear(IProduct product)
    {
        _productFamiliesHash.Remove(product);
    }

    private void Prepare(IProductInstance productInstance)
    {
        if (_productFamiliesHash.ContainsKey(productInstance))
            return;

        var productFamilyContext = new ProductFamilyContext(productInstance);
        _productFamiliesHash.Add(productInstance, productFamilyContext);

        productFamilyContext.PrepareProperties();
    }

    public bool TryMap(IProductInstance productInstance, PropertyValuesMap valuesMap, bool mapAll = false)
    {
        Guard.ThrowIf.Argument.IsNull(valuesMap);
        Guard.ThrowIf.Argument.IsNull(productInstance);

        // An instance that has not been prepared is prepared on demand, but unlike a product, its
        // nested instances are not walked.
        if (!_productFamiliesHash.TryGetValue(productInstance, out var productFamilyContext))
        {
            Prepare(productInstance);

            if (!_productFamiliesHash.TryGetValue(productInstance, out productFamilyContext))
                throw new InvalidOperationException("Failed to prepare product families dictionary.");
        }

        Guard.ThrowIf.Variable.IsNull(productFamilyContext);

        return TryMap(productFamilyContext, valuesMap, mapAll);
    }

    public bool TryMap(IProduct product, PropertyValuesMap valuesMap, bool mapAll = false)
    {
        Guard.ThrowIf.Argument.IsNull(valuesMap);
        Guard.ThrowIf.Argument.IsNull(product);

        if (!_productFamiliesHash.TryGetValue(product, out var productFamilyContext))
        {
            Prepare(product);

            if (!_productFamiliesHash.TryGetValue(product, out productFamilyContext))
                throw new InvalidOperationException("Failed to prepare product families dictionary.");
        }

        Guard.ThrowIf.Variable.IsNull(productFamilyContext);

        return TryMap(productFamilyContext, valuesMap, mapAll);
    }

    private bool TryMap(ProductFamilyContext productFamilyContext, PropertyValuesMap valuesMap, bool mapAll)
    {
        Guard.ThrowIf.Argument.IsNull(productFamilyContext);
        Guard.ThrowIf.Argument.IsNull(valuesMap);

        // Earlier matches are cleared first, so IsMapped reflects only this context. For example,
        // with mapAll false and values for families A and then B, a missing family B returns false
        // with A's value mapped and B's value unmapped.
        valuesMap.ResetMap();

        bool result = true;

        foreach (var propertyValueMap in valuesMap.PropertiesMap.Values)
        {
            // A value whose family is not among the context's single families counts as a failure.
            if (!productFamilyContext.Families.TryGetValue(propertyValueMap.FamilyFacadeId, out var family))
            {
                result = false;

                if (mapAll)
                    continue;

                return false;
            }

            if (family != null)
            {
                if (!productFamilyContext.FamilyProperties.TryGetValue(propertyValueMap.FamilyFacadeId,
                        out var familyProperties))
                {
                    throw new InvalidOperationException("Family properties not prepared. Call Prepare method first.");
                }

                // If several properties share a field id, the last one wins. Field ids are compared
                // by value.
                for (int i = 0; i < familyProperties.Count; i++)
                {
                    var properties = familyProperties[i];
                    if (properties.FieldId.DataFieldId.Equals(propertyValueMap.DataValueFieldId))
                    {
                        propertyValueMap.Map(properties);
                    }
                }

                // Without mapAll, the first unmatched value ends the walk; with mapAll, the walk
                // goes on but the result stays false.
                if (!propertyValueMap.IsMapped)
                {
                    result = false;

                    if (mapAll)
                        continue;

                    return false;
                }
            }
        }

        return result;
    }
}
