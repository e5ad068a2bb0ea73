/*
 * Decides whether a repository property instance already holds the value sent in the CDS model.
 * The current instance value is read through the typed accessor and cached per instance. It is
 * then compared by a rule picked from the value type, and a false result marks the property as one
 * that still needs writing.
 */
using Eldeza.Api.Model.Cds;
using Evos.Api.Model.Output;
using Eldeza.Cds.Core.Mapping;
using Eldeza.Cds.Core.PropertyAccessors;
using Eldeza.MeshCompression;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ValueObjectsComparison;
using Prisarix.Common.Guard;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Eldeza.Cds.Core.PropertyComparator;

internal sealed class PropertyMapComparator : IPropertyMapComparator
{
    private readonly IPropertyMapAccessorProvider _propertyMapAccessorProvider;
    private readonly IConcurrentValueObjectsComparatorsProvider _comparatorsProvider;
    private readonly IResultOutput _resultOutput;
    /// <summary>
    /// Remembers each instance's evaluated value, null included, for as long as this comparator
    /// lives. A second comparison of the same instance never evaluates it again.
    /// </summary>
    private readonly Dictionary<IPropertyInstance, object?> _propertyInstanceValueCache = new();

    public PropertyMapComparator(
        IPropertyMapAccessorProvider propertyMapAccessorProvider,
        IConcurrentValueObjectsComparatorsProvider comparatorsProvider,
        IResultOutput resultOutput)
    {
        Guard.ThrowIf.Argument.IsNull(comparatorsProvider, nameof(comparatorsProvider));
        Guard.ThrowIf.Argument.IsNull(propertyMapAccessorProvider, nameof(propertyMapAccessorProvider));
        Guard.ThrowIf.Argument.IsNull(resultOutput, nameof(resultOutput));

        _propertyMapAccessorProvider = propertyMapAccessorProvider;
        _comparatorsProvider = comparatorsProvider;
        _resultOutput = resultOutput;
    }

    /// <summary>
    /// Returns true only when every property in the map is equal, stopping at the first one that is
    /// not. An empty map gives true.
    /// </summary>
    public bool IsPropertyMapEqual(PropertyValuesMap propertyValuesMap)
    {
        Guard.ThrowIf.Argument.IsNull(propertyValuesMap, nameof(propertyValuesMap));

        foreach (var propertyMap in propertyValuesMap.PropertiesMap.Values)
        {
            if (!IsPropertyMapEqual(propertyMap))
            {
                return false;
            }
        }

        return true;
    }

    public bool IsPropertyMapEqual(PropertyMap propertyMap)
    {
        // An unmapped property never counts as equal.
        if (!propertyMap.IsMapped)
            return false;

        var propertyValue = propertyMap.PropertyValue;

        // Differing declared types are logged as errors and treated as unequal, before any value
        // is read, so no typed accessor is asked to cast a value of the wrong type.
        if (propertyValue.ValueType != propertyMap.PropertyInstance.ValueType)
        {
            _resultOutput.ToOutput($"Property '{propertyMap}' type mismatch. Cds type: '{propertyValue.ValueType}', Property instance type: '{propertyMap.PropertyInstance.ValueType}'", OutputLevel.Error);

            return false;
        }

        var propertyInstanceValue = GetPropertyInstanceValue(propertyMap, propertyValue);

        // A null instance value counts as not equal. This includes the null that the accessor
        // returns for an unmapped property.
        if (propertyInstanceValue is null)
        {
            return false;
        }

        var predefinedHeaderValue = propertyValue.Value;

        // The rules are tried in order. Transformation matrices use Equals, compressed meshes
        // compare their raw bytes, and other types use a registered value-object comparator. An
        // enum without a comparator falls back to Equals. Any other type gives false, so its value
        // is always written again.
        if (propertyMap.PropertyInstance.ValueType == typeof(Prisarix.Common.ValueObjects.Common.TransformationMatrix))
        {
            return predefinedHeaderValue.Equals(propertyInstanceValue);
        }

        if (propertyMap.PropertyInstance.ValueType == typeof(CompressedMesh))
            return Compare((CompressedMesh)predefinedHeaderValue, (CompressedMesh)propertyInstanceValue);

        if (_comparatorsProvider.TryGetComparator(propertyValue.ValueType, out var comparator))
            return comparator.IsConditionTrue(ComparisonOperator.Equal, predefinedHeaderValue, propertyInstanceValue);

        return propertyMap.PropertyInstance.ValueType.IsEnum && predefinedHeaderValue.Equals(propertyInstanceValue);
    }

    private bool Compare(CompressedMesh fMesh, CompressedMesh sMesh)
    {
        // Reads the non-public ByteRepresentation property by reflection. The two meshes are equal
        // only when both byte arrays have the same length and the same bytes in order. A missing
        // property or a non-byte[] value throws through the guards.
        var property = fMesh
            .GetType()
            .GetProperty("ByteRepresentation", BindingFlags.Instance | BindingFlags.NonPublic);

        Guard.ThrowIf.Argument.IsNull(property, nameof(property));

        var fBody = property.GetValue(fMesh) as byte[];
        var sBody = property.GetValue(sMesh) as byte[];

        Guard.ThrowIf.Variable.IsNull(fBody, nameof(fBody));
        Guard.ThrowIf.Variable.IsNull(sBody, nameof(sBody));

        return fBody.SequenceEqual(sBody);
    }

    private object? GetPropertyInstanceValue(PropertyMap propertyMap, ICdsPropertyValue cdsPropertyValue)
    {
        if (_propertyInstanceValueCache.TryGetValue(propertyMap.PropertyInstance, out var value))
        {
            return value;
        }

        // The accessor comes from the CDS value, yet it reads the instance. The ValueType check
        // above makes sure both sides share the same T.
        value = _propertyMapAccessorProvider.GetAccessor(cdsPropertyValue).GetValue(propertyMap);

        _propertyInstanceValueCache.Add(propertyMap.PropertyInstance, value);

        return value;
    }
}
