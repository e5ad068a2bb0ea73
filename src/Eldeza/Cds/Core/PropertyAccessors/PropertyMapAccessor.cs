/*
 * Typed bridge between a property map and the generic repository property instance. It is created
 * for one value type T, and each call casts the map's CDS value and property instance to that T
 * before reading or writing.
 */
using Eldeza.Api.Model.Cds;
using Evos.Api.Model.Output;
using Eldeza.Cds.Core.Mapping;
using Eldeza.ModelsRepository.ObjectsProperties;
using Prisarix.Common.Guard;
using System;

namespace Eldeza.Cds.Core.PropertyAccessors;

internal sealed class PropertyMapAccessor<T> : IPropertyMapAccessor
{
    private readonly IResultOutput _resultOutput;

    public PropertyMapAccessor(IResultOutput resultOutput)
    {
        Guard.ThrowIf.Argument.IsNull(resultOutput, nameof(resultOutput));

        _resultOutput = resultOutput;
    }

    public Type GetPropertyType() => typeof(T);

    public void SetValue(PropertyMap propertyMap)
    {
        Guard.ThrowIf.Argument.IsNull(propertyMap, nameof(propertyMap));

        // An unmapped property is reported as a warning and skipped, so publishing goes on with
        // the other properties.
        if (!propertyMap.IsMapped)
        {
            _resultOutput.ToOutput($"Property '{propertyMap}' is not mapped for product", OutputLevel.Warning);

            return;
        }

        // Both casts throw when T does not match the runtime types of the instance or the CDS
        // value. The accessor therefore has to come from the provider for this same value.
        var propertyInstance = (IPropertyInstance<T>)propertyMap.PropertyInstance;
        var value = ((ICdsPropertyValue<T>)propertyMap.PropertyValue).Value;

        propertyInstance.SetValue(value);
    }

    public object? GetValue(PropertyMap propertyMap)
    {
        Guard.ThrowIf.Argument.IsNull(propertyMap, nameof(propertyMap));

        // A read of an unmapped property is reported as an error and yields null. Callers cannot
        // tell this null apart from a property whose evaluated value is null.
        if (!propertyMap.IsMapped)
        {
            _resultOutput.ToOutput($"Property '{propertyMap}' is not mapped for product", OutputLevel.Error);

            return default;
        }

        return ((IPropertyInstance<T>)propertyMap.PropertyInstance).Evaluate().Value;
    }
}
