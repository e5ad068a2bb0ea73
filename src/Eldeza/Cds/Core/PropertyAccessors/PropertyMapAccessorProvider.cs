/*
 * Hands out one PropertyMapAccessor per CDS value type. Accessors are cached by the runtime type
 * of the CDS value object and built by reflection for the value's declared ValueType, so all
 * values of one class share a single accessor instance.
 */
using Eldeza.Api.Model.Cds;
using Evos.Api.Model.Output;
using Prisarix.Common.Guard;
using Prisarix.Extensions;
using System;
using System.Collections.Generic;

namespace Eldeza.Cds.Core.PropertyAccessors;

internal sealed class PropertyMapAccessorProvider : IPropertyMapAccessorProvider
{
    private readonly IResultOutput _resultOutput;
    private readonly Dictionary<Type, IPropertyMapAccessor> _accessorsByCdsType = new();

    public PropertyMapAccessorProvider(IResultOutput resultOutput)
    {
        Guard.ThrowIf.Argument.IsNull(resultOutput, nameof(resultOutput));

        _resultOutput = resultOutput;
    }

    public IPropertyMapAccessor GetAccessor(ICdsPropertyValue propertyValue)
    {
        Guard.ThrowIf.Argument.IsNull(propertyValue, nameof(propertyValue));

        // The cache key is the CDS value object's class, not its ValueType. CreateAccessor runs
        // only for a class that is not yet cached.
        return _accessorsByCdsType.GetOrAdd(propertyValue.GetType(), () => CreateAccessor(propertyValue));
    }

    private IPropertyMapAccessor CreateAccessor(ICdsPropertyValue propertyValue)
    {
        // For example, a value whose ValueType is int yields PropertyMapAccessor<int>, and the
        // result output is passed to its constructor.
        Type accessorType = typeof(PropertyMapAccessor<>).MakeGenericType(propertyValue.ValueType);

        var accessor = Activator.CreateInstance(accessorType, _resultOutput) as IPropertyMapAccessor;

        // If the created object does not implement IPropertyMapAccessor, the cast gives null and
        // this guard throws.
        Guard.ThrowIf.Argument.IsNull(accessor, nameof(accessor));

        return accessor;
    }
}
