/*
 * Writes the product instances of each mapped product to the repository and removes leftover
 * instances. NestedInstanceCache holds one product's existing nested instances and, for each
 * project id, the subset whose project family names that project, and it computes each subset
 * once. ProductInstancesPublisher builds one cache per product. It lets the instance mapper pair
 * CDS instances with existing ones through that cache, then creates the instances still unpaired
 * and writes their key and ordinary properties. Last, it removes existing instances of the publish
 * model's project that no CDS instance claimed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eldeza.Api.Model.Cds;
using Eldeza.Api.Model.Cds.Graphic;
using Evos.Api.Model.Output;
using Eldeza.Cds.Core.Mapping;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Products;
using Prisarix.Extensions;

namespace Eldeza.Cds.Core.Publisher;

internal sealed class NestedInstanceCache
{
    private readonly IReadOnlyList<IProductInstance> _nestedInstances;
    /// <summary>
    /// Per-project results are filled lazily by GetInstancesForProject(Guid). The nested instance
    /// list is taken once by ToList in the constructor, so instances added later are not seen.
    /// </summary>
    private readonly Dictionary<Guid, IReadOnlyList<IProductInstance>> _instancesCache = [];

    private static readonly FamilyFacadeId ProjectFamilyId = new(GraphicFamilies.ProjectGuid.Id.ToGuid());
    private static readonly DataValueFieldId ProjectIdFieldId = new(GraphicFamilies.ProjectGuid.ProjectId.Id);

    public ProductMap Product { get; }

    public NestedInstanceCache(ProductMap product)
    {
        Product = product;

        Guard.ThrowIf.Argument.IsNull(product, nameof(product));
        _nestedInstances = product.Product.NestedInstances.ToList();
    }

    /// <summary>
    /// Instances without a project key property get the full, unfiltered list; otherwise the list
    /// is narrowed to the key's project.
    /// </summary>
    public IReadOnlyList<IProductInstance> GetInstancesForProject(ICdsProductInstance productInstance)
    {
        if (productInstance.KeyProperties.HasValue(GraphicFamilies.ProjectGuid.ProjectId))
        {
            return GetInstancesForProject(productInstance.KeyProperties.GetValue(GraphicFamilies.ProjectGuid.ProjectId));
        }

        return _nestedInstances;
    }

    public IReadOnlyList<IProductInstance> GetInstancesForProject(Guid projectId)
    {
        return _instancesCache.GetOrAdd(projectId, () =>
        {
            return _nestedInstances.Where(p => IsProjectCompatible(p, projectId)).ToList();
        });
    }

    /// <summary>
    /// An instance without the project family never matches, and one whose project value evaluates
    /// to null compares unequal to every Guid.
    /// </summary>
    private bool IsProjectCompatible(IProductInstance productInstance, Guid projectId)
    {
        ProductInstanceFamily? productInstanceFamily = productInstance.FirstOrDefaultFamily(ProjectFamilyId);
        if (productInstanceFamily is null)
        {
            return false;
        }

        Guid? instanceProject = productInstanceFamily.Value.GetProperty<Guid>(ProjectIdFieldId).Evaluate().Value;
        return instanceProject == projectId;
    }
}

internal sealed class ProductInstancesPublisher : IProductInstancesPublisher
{
    private readonly IResultOutput _resultOutput;
    private readonly IProductInstanceMapper _productInstanceMapper;

    public ProductInstancesPublisher(IResultOutput resultOutput, IProductInstanceMapper productInstanceMapper)
    {
        Guard.ThrowIf.Argument.IsNull(productInstanceMapper, nameof(productInstanceMapper));
        Guard.ThrowIf.Argument.IsNull(resultOutput, nameof(resultOutput));

        _productInstanceMapper = productInstanceMapper;
        _resultOutput = resultOutput;
    }

    public void PublishProductInstances(ModelsRepository.Connection.RepositoryWriteAccess access,
        PublishModelMap publishModelMap, IPropertyMapper propertyMapper)
    {
        Guard.ThrowIf.Argument.IsNull(publishModelMap, nameof(publishModelMap));
        Guard.ThrowIf.Argument.IsNull(access, nameof(access));

        foreach (ProductMap cdsProduct in publishModelMap.Products)
        {
            // Unmapped products are reported and skipped; no cache or instances are built for
            // them.
            if (!cdsProduct.IsMapped)
            {
                _resultOutput.ToOutput($"Product '{cdsProduct}' is not mapped.",
                    OutputLevel.Error);
                continue;
            }

            NestedInstanceCache nestedInstanceCache = new NestedInstanceCache(cdsProduct);
            MapProductInstances(nestedInstanceCache, cdsProduct, propertyMapper);
            // Mapping must run before publishing, because PublishProduct creates a new repository
            // instance for each CDS instance that is still unmapped.
            PublishProduct(nestedInstanceCache, publishModelMap.PublishModel.ProjectId, propertyMapper);
        }
    }

    private void MapProductInstances(NestedInstanceCache nestedInstanceCache, ProductMap productMap,
        IPropertyMapper propertyMapper)
    {
        foreach (ProductInstanceMap cdsProductInstance in productMap.ProductInstances)
        {
            _productInstanceMapper.TryMap(nestedInstanceCache, cdsProductInstance, propertyMapper);
        }
    }

    private void PublishProduct(NestedInstanceCache nestedInstanceCache, Guid projectId,
        IPropertyMapper propertyMapper)
    {
        // The cached project list is copied, so removing claimed instances leaves the cache
        // unchanged. For example, three existing instances of the project with two claimed by CDS
        // instances leave one to remove.
        List<IProductInstance> instancesToRemove =
            new(nestedInstanceCache.GetInstancesForProject(projectId));

        foreach (ProductInstanceMap productInstance in nestedInstanceCache.Product.ProductInstances)
        {
            PublishProductInstance(nestedInstanceCache.Product, productInstance,
                propertyMapper);
            // For an instance created just now, Remove finds nothing and returns false, which has
            // no effect.
            instancesToRemove.Remove(productInstance.ProductInstance);
        }

        if (instancesToRemove.Count > 0)
        {
            RemoveInstances(nestedInstanceCache.Product, instancesToRemove);
        }
    }

    private void RemoveInstances(ProductMap product, List<IProductInstance> instancesToRemove)
    {
        // Names are read before RemoveProductInstance, so each log line can still name the removed
        // instance and its product.
        string productName =
            product.Product.GetPredefinedFamilyOrThrow<ModelsRepository.BasicData.IProductName>().Facade().Name;

        foreach (IProductInstance instance in instancesToRemove)
        {
            string name = instance.GetPredefinedFamilyOrThrow<ModelsRepository.BasicData.IProductName>()
                .Facade().Name;
            product.Product.RemoveProductInstance(instance.Id.DataObjectId);

            _resultOutput.ToOutput(
                $"remove instance [{name}] from product [{productName}]",
                OutputLevel.Info);
        }
    }

    private void PublishProductInstance(ProductMap product,
        ProductInstanceMap productInstanceMap, IPropertyMapper propertyMapper)
    {
        if (!productInstanceMap.Product.IsMapped)
        {
            _resultOutput.ToOutput($"Product instance '{productInstanceMap}' cannot be published because its product is not mapped.",
                OutputLevel.Error);
            return;
        }

        // Unpaired instances get a new repository instance from NewProductInstance and become
        // mapped to it.
        if (!productInstanceMap.IsMapped)
        {
            productInstanceMap.Map(product.Product.NewProductInstance(productInstanceMap.Product.Product));
        }

        // A key property failure is only reported; ordinary properties are still written below.
        if (!propertyMapper.TryMap(productInstanceMap.ProductInstance, productInstanceMap.KeyPropertiesMap))
        {
            _resultOutput.ToOutput(
                $"Failed to map key properties for product instance '{productInstanceMap}'.",
                OutputLevel.Error);
        }

        if (!propertyMapper.TryMap(productInstanceMap.ProductInstance, productInstanceMap.PropertiesMap))
        {
            _resultOutput.ToOutput($"Failed to map properties for product instance '{productInstanceMap}'.",
                OutputLevel.Error);
        }
    }
}
