/*
 * Wraps a set of CDS property values as PropertyMaps keyed by facade and field id, so
 * PropertyMapper can match them and ResetMap can clear every match at once.
 */
using System.Collections.Generic;
using Eldeza.Api.Model.Cds;

namespace Eldeza.Cds.Core.Mapping;

internal sealed class PropertyValuesMap
{
    public PropertyValuesMap(ICdsPropertyValues values)
    {
        Guard.ThrowIf.Argument.IsNull(values);

        var propertyMap = new Dictionary<FamilyFacadeFieldId, PropertyMap>(values.Values.Count);

        foreach (var propertyValue in values.Values.Values)
        {
            var screenFamilyPropertyMap = new PropertyMap(propertyValue);

            // Add throws if two values produce the same facade and field id.
            propertyMap.Add(screenFamilyPropertyMap.Id, screenFamilyPropertyMap);
        }

        PropertiesMap = propertyMap;
    }

    public IReadOnlyDictionary<FamilyFacadeFieldId, PropertyMap> PropertiesMap { get; }

    public void ResetMap()
    {
        foreach (var property in PropertiesMap.Values)
        {
            property.ResetMap();
        }
    }
}
