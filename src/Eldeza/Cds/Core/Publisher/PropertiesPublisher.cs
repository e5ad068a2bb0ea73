/*
 * Writes the mapped CDS values onto repository objects. It goes product by product: first the
 * product's own properties, then each of its instances. For an instance it also unlocks inherited
 * product fields and sets the system and level links. A property is written only when the
 * comparator finds that its current value differs.
 */
using Eldeza.Api.Model.Cds;
using Evos.Api.Model.Output;
using Eldeza.Cds.Core.Mapping;
using Eldeza.Cds.Core.PropertyAccessors;
using Eldeza.Cds.Core.PropertyComparator;
using Eldeza.Cds.Core.Tools;
using Eldeza.Cds.Core.Tools.Interfaces;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Levels;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.Guard;

namespace Eldeza.Cds.Core.Publisher;

internal sealed class PropertiesPublisher : IPropertiesPublisher
{
    private readonly IPropertyMapAccessorProvider _propertyMapAccessor;
    private readonly IPropertyMapComparator _propertyMapComparator;
    private readonly IInstanceIdSerializer _instanceIdSerializer;
    private readonly IResultOutput _resultOutput;

    public PropertiesPublisher(
        IResultOutput resultOutput,
        IPropertyMapAccessorProvider propertyMapAccessor,
        IPropertyMapComparator propertyMapComparator,
        IInstanceIdSerializer instanceIdSerializer)
    {
        Guard.ThrowIf.Argument.IsNull(resultOutput, nameof(resultOutput));
        Guard.ThrowIf.Argument.IsNull(propertyMapAccessor, nameof(propertyMapAccessor));
        Guard.ThrowIf.Argument.IsNull(propertyMapComparator, nameof(propertyMapComparator));
        Guard.ThrowIf.Argument.IsNull(instanceIdSerializer, nameof(instanceIdSerializer));

        _resultOutput = resultOutput;
        _propertyMapAccessor = propertyMapAccessor;
        _propertyMapComparator = propertyMapComparator;
        _instanceIdSerializer = instanceIdSerializer;
    }

    public void PublishProperties(PublishModelMap publishModelMap)
    {
        Guard.ThrowIf.Argument.IsNull(publishModelMap, nameof(publishModelMap));

        foreach (var productMap in publishModelMap.Products)
        {
            PublishProductProperties(productMap);
        }
    }

    private void PublishProductProperties(ProductMap product)
    {
        // The product is published before its instances, so each instance sees its product's
        // properties already updated when its own fields are unlocked.
        PublishProductOrProductInstanceProperties(product);

        foreach (var productInstance in product.ProductInstances)
        {
            PublishProductOrProductInstanceProperties(productInstance);
            AttachToSystem(productInstance);
            AttachToLevel(productInstance);
        }
    }

    private void AttachToSystem(ProductInstanceMap productInstance)
    {
        // Attaches the transient system-selection family if it is not there yet. An instance with
        // no mapped system ends up with the empty id, which clears an earlier link.
        var family = productInstance.ProductInstance.GetOrAttachTransientFamily<ICurrentSystemSelection>();
        RepositoryObjectId currentSystemId = family.Facade().SystemId;
        var mappedSystemId = RepositoryObjectId.Empty;

        if (productInstance.System is not null)
        {
            mappedSystemId = productInstance.System.Product.Id.RepositoryObjectId;
        }

        // Writing only on change avoids an edit when the link is already correct.
        if (mappedSystemId.Equals(currentSystemId))
	        return;

        family.AsEditable().SetProperty(system => system.SystemId, mappedSystemId);
    }

    private void AttachToLevel(ProductInstanceMap productInstance)
    {
        var family = productInstance.ProductInstance.GetOrAttachTransientFamily<IProductCurrentLevel>();
        InstanceId currentLevelId = family.Facade().LevelId;
        var mappedLevelId = InstanceId.Empty;
        // An instance with no level in the CDS model gets the empty level id. Otherwise the
        // serialized level is turned back into an instance id.
        if (productInstance.CdsProductInstance.HasLevel())
        {
            mappedLevelId = _instanceIdSerializer.Deserialize(productInstance.CdsProductInstance.Level.SerializedValue);
        }

        if (mappedLevelId.Equals(currentLevelId))
            return;

        family.AsEditable().SetProperty(
            level => level.LevelId,
            mappedLevelId);
    }

    /// <summary>
    /// Key properties are published before ordinary ones, and both lists go through the same
    /// unlock-then-write steps.
    /// </summary>
    private void PublishProductOrProductInstanceProperties(IBaseMap baseMap)
    {
        foreach (var propertyMap in baseMap.KeyPropertiesMap.PropertiesMap.Values)
        {
            // Only product instances take part in unlocking. A product map goes straight to
            // publishing.
            if (baseMap is ProductInstanceMap productInstance)
            {
                UnlockProductField(productInstance, propertyMap);
            }

            PublishProperty(propertyMap);
        }

        foreach (var propertyMap in baseMap.PropertiesMap.PropertiesMap.Values)
        {
            if (baseMap is ProductInstanceMap productInstance)
            {
                UnlockProductField(productInstance, propertyMap);
            }

            PublishProperty(propertyMap);
        }
    }

    private void UnlockProductField(ProductInstanceMap productInstance, PropertyMap property)
    {
        // When the product has no property with this id, an error is logged and value stays null,
        // so nothing is unlocked and the property is still published.
        if (!productInstance.Product.Properties.TryGetValue(property.Id, out var value))
        {
            _resultOutput.ToOutput($"Product property with id '{property.Id}' not found", OutputLevel.Error);
        }

        // Unlocks only a field that allows unlocking and is still locked, so the field can take
        // the instance's own value. A field that is already unlocked is left as it is.
        if (value is not null && value.IsUnlockEditable && !value.IsUnlocked)
        {
            value.SetUnlock(true);
        }
    }

    private void PublishProperty(PropertyMap propertyMap)
    {
        // Equal values are skipped. Unmapped properties always compare unequal, so they reach
        // SetValue, which logs a warning for them.
        if (_propertyMapComparator.IsPropertyMapEqual(propertyMap))
            return;

        var accessor = _propertyMapAccessor.GetAccessor(propertyMap.PropertyValue);

        accessor.SetValue(propertyMap);
    }
}
