/*
 * Turns incoming string properties into the user's mapped ones. The map is fetched on each call,
 * so a ReloadMap takes effect on the next call.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Prisarix.Acad.ObjectsStuff;
using Prisarix.Utils;

namespace Prisarix.Acad.ObjectsStuff.PropertiesMapping;

[Component]
public sealed class AcadObjectUserMapStringPropertiesGenerator : IAcadObjectUserMapStringPropertiesGenerator
{
    private readonly IAcadObjectStringPropertiesMapping _propertiesMapping;

    public AcadObjectUserMapStringPropertiesGenerator(IAcadObjectStringPropertiesMapping propertiesMapping)
    {
        Guard.ThrowIf.Argument.IsNull(propertiesMapping, nameof(propertiesMapping));
        _propertiesMapping = propertiesMapping;
    }

    public bool ContainsFieldsFor(string objectId)
    {
        var map = _propertiesMapping.GetPropertiesMap();
        // A key stored with a null ObjectProperties value still counts as present here.
        return map.Objects.ContainsKey(objectId);
    }

    /// <summary>
    /// Each input property is looked up by its DisplayName, or by its Name when DisplayName is
    /// empty. For example, DisplayName "Width" mapped to Text "Wall width" and Category "Size"
    /// gives Name and DisplayName "Wall width", Category "Size" and the same Value. Unmatched
    /// inputs are dropped and input order is kept, so an unknown objectId gives an empty list.
    /// </summary>
    public IReadOnlyList<T> GetProperties<T>(string objectId, IReadOnlyList<T> inProperties)
        where T : StringPropertyData, new()
    {
        var map = _propertiesMapping.GetPropertiesMap();
        var properties = new List<T>();
        foreach (var inProperty in inProperties)
        {
            var propertyId = GetPropertyId(inProperty);
            if (propertyId != null && map.TryGetMapInfo(objectId, propertyId, 
                    out var mapInfo))
            {
                // mapInfo is non-null here, because TryGetMapInfo returns true only for a non-null
                // entry.
                properties.Add(new T {
                    Name = mapInfo.Text,
                    DisplayName = mapInfo.Text,
                    Category = mapInfo.Category,
                    Value = inProperty.Value
                });
            }
        }
        return properties;
    }

    /// <summary>
    /// When both DisplayName and Name are null or empty, this returns null and the property is
    /// skipped.
    /// </summary>
    private string? GetPropertyId(StringPropertyData inProperty)
    {
        if (!string.IsNullOrEmpty(inProperty.DisplayName))
        {
            return inProperty.DisplayName;
        }

        if (!string.IsNullOrEmpty(inProperty.Name))
        {
            return inProperty.Name;
        }
        return null;
    }
}
