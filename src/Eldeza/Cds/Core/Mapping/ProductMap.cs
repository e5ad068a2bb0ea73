/*
 * Holds a CDS product's match to a repository product, the maps of its product instances and the
 * facade ids of its families and excluded families. The publish model map builds it and links the
 * instance maps to their product and system maps. After that, a mapper either matches an existing
 * repository product or MapNew creates one. Once a product is mapped, MapProperties indexes that
 * product's family properties by facade and field id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eldeza.Api.Model.Cds;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.Cds.Core.Mapping;

internal class ProductMap : BaseMap<ICdsProduct>
{
    private IProduct? _product;

    /// <summary>
    /// Empty until MapProperties runs, and then replaced as a whole rather than updated.
    /// </summary>
    public IReadOnlyDictionary<FamilyFacadeFieldId, IPropertyInstance> Properties { get; private set; } =
        new Dictionary<FamilyFacadeFieldId, IPropertyInstance>();

    public ProductMap(ICdsProduct cdsProduct) : base(cdsProduct)
    {
        Guard.ThrowIf.Argument.IsNull(cdsProduct);

        CdsProduct = cdsProduct;
        // One instance map is created per CDS product instance, and MapProductForProductInstance
        // sets their product links later.
        ProductInstances = cdsProduct.ProductInstances.Select(pi => new ProductInstanceMap(pi)).ToList();

        FamilyFacadeIds = cdsProduct.FamilyDescriptions
            .Select(fd =>
                new FamilyFacadeId(fd.Id.ToGuid())).ToList();
        ExcludedFamilyFacadeIds = cdsProduct.ExcludedFamilyDescriptions
            .Select(fd =>
                new FamilyFacadeId(fd.Id.ToGuid())).ToList();
    }

    public IReadOnlyList<ProductInstanceMap> ProductInstances { get; }

    public IProduct Product => _product ?? throw new NullReferenceException();

    public ICdsProduct CdsProduct { get; }

    public override bool IsMapped => _product != null;

    public void Map(IProduct product)
    {
        Guard.ThrowIf.Argument.IsNull(product);

        _product = product;
    }

    /// <summary>
    /// Requires a mapped product, because Product throws otherwise. If two properties produce the
    /// same facade and field id key, the later one overwrites the earlier.
    /// </summary>
    public void MapProperties()
    {
        var familyPropertyPairs = new Dictionary<FamilyFacadeFieldId, IPropertyInstance>();

        foreach (var productFamily in Product.Families)
        {
            foreach (var propertyInstance in productFamily.GetProperties())
            {
                FamilyFacadeId facadeId = productFamily.FamilyDescription.FacadeId;
                DataValueFieldId dataValueFieldId = propertyInstance.FieldId.DataFieldId;
                var key = new FamilyFacadeFieldId(facadeId, dataValueFieldId);
                familyPropertyPairs[key] = propertyInstance;
            }
        }

        Properties = familyPropertyPairs;
    }

    public IReadOnlyList<FamilyFacadeId> FamilyFacadeIds { get; }

    public IReadOnlyList<FamilyFacadeId> ExcludedFamilyFacadeIds { get; }

    /// <summary>
    /// The product of every instance must be in productMaps, and so must its system when one is
    /// set, or a KeyNotFoundException stops the loop. Instances handled before the throw keep the
    /// links they were given.
    /// </summary>
    public void MapProductForProductInstance(
        IReadOnlyDictionary<ICdsProduct, ProductMap> productMaps)
    {
        Guard.ThrowIf.Argument.IsNull(productMaps);

        foreach (var productInstanceMap in ProductInstances)
        {
            if (!productMaps.TryGetValue(productInstanceMap.CdsProductInstance.Product, out var productMap))
            {
                throw new KeyNotFoundException(
                    $"Product map for product instance '{productInstanceMap.CdsProductInstance}' not found.");
            }

            productInstanceMap.MapProduct(productMap);

            if (productInstanceMap.CdsProductInstance.System != null)
            {
                if (!productMaps.TryGetValue(productInstanceMap.CdsProductInstance.System,
                        out var systemMap))
                {
                    throw new KeyNotFoundException(
                        $"System map for product instance '{productInstanceMap.CdsProductInstance}' not found.");
                }

                productInstanceMap.MapSystem(systemMap);
            }
        }
    }

    public override void ResetMap()
    {
        base.ResetMap();
        _product = null;
    }

    /// <summary>
    /// A plain product map gets a fresh repository product, and LinearProductMap overrides this to
    /// create a repeater instead.
    /// </summary>
    public virtual void MapNew(RepositoryWriteAccess access)
    {
        Map(access.NewProduct());
    }
}
