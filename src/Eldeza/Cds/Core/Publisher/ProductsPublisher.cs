/*
 * Creates or updates one repository product per product map and keeps its families and properties
 * in line with the map. For each map, PublishProduct creates the product when it is unpaired, adds
 * families the map lists but the product lacks, and removes the families the map excludes. It then
 * refreshes the map's properties and writes key and ordinary properties through the property
 * mapper. Failures from these steps go to the result output as messages rather than exceptions.
 */
using System.Linq;
using Evos.Api.Model.Output;
using Eldeza.Cds.Core.Mapping;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.Cds.Core.Publisher;

internal sealed class ProductsPublisher : IProductsPublisher
{
    private readonly IResultOutput _resultOutput;

    public ProductsPublisher(IResultOutput resultOutput)
    {
        Guard.ThrowIf.Argument.IsNull(resultOutput, nameof(resultOutput));

        _resultOutput = resultOutput;
    }

    public void PublishProducts(RepositoryWriteAccess access, PublishModelMap publishModelMap, IPropertyMapper propertyMapper)
    {
        Guard.ThrowIf.Argument.IsNull(publishModelMap, nameof(publishModelMap));
        Guard.ThrowIf.Argument.IsNull(access, nameof(access));

        foreach(ProductMap productMap in publishModelMap.Products)
        {
            PublishProduct(access, productMap, propertyMapper);
        }
    }

    private void PublishProduct(RepositoryWriteAccess access, ProductMap productMap, IPropertyMapper propertyMapper)
    {
        Guard.ThrowIf.Argument.IsNull(productMap, nameof(productMap));
        Guard.ThrowIf.Argument.IsNull(access, nameof(access));

        if(productMap.IsMapped == false)
        {
            // MapNew must run before anything below reads productMap.Product.
            productMap.MapNew(access);
        }

        IProduct product = productMap.Product;

        // Adding runs before removing, so a family id that appears in both lists ends up removed.
        CreateFamilies(access, productMap, propertyMapper);
        RemoveFamilies(access, productMap);

        productMap.MapProperties();

        // A key property failure is an error but does not stop the ordinary properties below,
        // whose failure is only a warning.
        if(!propertyMapper.TryMap(product, productMap.KeyPropertiesMap))
        {
            _resultOutput.ToOutput($"Failed to map key properties for product '{product.Id}'.", OutputLevel.Error);
        }

        // Every ordinary property the product has is mapped, also after one it lacks, so that
        // those are still written.
        if(!propertyMapper.TryMap(product, productMap.PropertiesMap, mapAll: true))
        {
            _resultOutput.ToOutput($"Failed to map properties for product '{product.Id}'.", OutputLevel.Warning);
        }
    }

    private void CreateFamilies(RepositoryWriteAccess access, ProductMap productMap, IPropertyMapper propertyMapper)
    {
        IProduct product = productMap.Product;
        foreach(FamilyFacadeId familyFacadeId in productMap.FamilyFacadeIds)
        {
            CreateFamilyIfNeed(access, product, familyFacadeId, propertyMapper);
        }
    }

    private void CreateFamilyIfNeed(RepositoryWriteAccess access, IProduct product, FamilyFacadeId familyFacadeId, IPropertyMapper propertyMapper)
    {
        // A product that already has any family under this facade id is left unchanged, and the
        // mapper is not cleared.
        if(product.AsReadOnly().GetFamilies(familyFacadeId).Any())
        {
            return;
        }

        IFamilyDescription? familyDescription = access.ReadAccess.FamilyDescriptions.FirstOrDefault(f => f.FacadeId == familyFacadeId);
        if(familyDescription == null)
        {
            _resultOutput.ToOutput($"Family description with facade id '{familyFacadeId}' not found.", OutputLevel.Error);
            return;
        }

        // The family is added to the product fetched from the write access by id, not to the
        // instance held by the map.
        if(!access.GetProduct(product.ProductId).TryAddFamily(familyDescription, out _))
        {
            _resultOutput.ToOutput($"Failed to add family '{familyFacadeId}' to product '{product.Id}'.",
                OutputLevel.Error);
        }

        // Clear runs after every add attempt, including failed ones.
        propertyMapper.Clear(product);
    }

    private void RemoveFamilies(RepositoryWriteAccess access, ProductMap productMap)
    {
        IProduct product = productMap.Product;
        foreach(FamilyFacadeId familyFacadeId in productMap.ExcludedFamilyFacadeIds)
        {
            RemoveFamilyIfNeed(access, product, familyFacadeId);
        }
    }

    private void RemoveFamilyIfNeed(RepositoryWriteAccess access, IProduct product, FamilyFacadeId familyFacadeId)
    {
        // The lookup and removal use the write access product, and only the first family under the
        // id is removed per call.
        IProduct accessProduct = access.GetProduct(product.ProductId);
        ProductFamily? productFamily = accessProduct.FirstOrDefaultFamily(familyFacadeId);

        if(productFamily.HasValue)
        {
            if(!accessProduct.TryRemoveFamily(productFamily.Value))
            {
                _resultOutput.ToOutput($"Failed to remove family '{familyFacadeId}' from product '{product.Id}'.", OutputLevel.Error);
            }
        }
    }
}
