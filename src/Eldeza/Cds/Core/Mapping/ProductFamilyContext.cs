/*
 * Caches, for one repository product or product instance, its single-family families keyed by
 * facade id and, once PrepareProperties runs, each family's property list. PropertyMapper builds
 * one context per product or instance and reads both dictionaries when it matches property values.
 */
using System.Collections.Generic;
using System.Linq;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.Cds.Core.Mapping;

internal sealed class ProductFamilyContext
{
    public ProductFamilyContext(IProduct product)
    {
        Guard.ThrowIf.Argument.IsNull(product);

        // Only single families are kept, and ToDictionary throws if two of them share a facade id.
        Families = product.Families.Select(f => f.AsRepositoryObject()).Where(f => f.FamilyDescription.IsSingleFamily)
            .ToDictionary(f => f.FamilyDescription.FacadeId);
    }

    public ProductFamilyContext(IProductInstance productInstance)
    {
        Guard.ThrowIf.Argument.IsNull(productInstance);

        Families = productInstance.Families.Select(f => f.AsRepositoryObject()).Where(f => f.FamilyDescription.IsSingleFamily)
            .ToDictionary(f => f.FamilyDescription.FacadeId);
    }

    public bool IsMapped { get; set; }

    public Dictionary<FamilyFacadeId, IFamily> Families { get; }

    public readonly Dictionary<FamilyFacadeId, IReadOnlyList<IPropertyInstance>> FamilyProperties = new();

    public void PrepareProperties()
    {
        foreach (var family in Families.Values)
        {
            // Skipping facade ids that are already present keeps repeat calls from reading
            // properties again, and the list is materialized so later matching does not enumerate
            // GetProperties again.
            if (!FamilyProperties.ContainsKey(family.FamilyDescription.FacadeId))
            {
                var familyProperty = family.GetProperties().ToList();
                FamilyProperties[family.FamilyDescription.FacadeId] = familyProperty;
            }
        }
    }
}
