/*
 * The root of the serialized mapping, keyed first by object type id and then by property id.
 */
using System;
using System.Collections.Generic;
using Prisarix.Studio.Attributes;

namespace Prisarix.Acad.ObjectsStuff.PropertiesMapping;

[Serializable]
public sealed class PropertiesMap
{
    /// <summary>
    /// Returns true only when both keys exist and neither stored entry is null. On every false
    /// path, mapInfo is null.
    /// </summary>
    public bool TryGetMapInfo(
        string objectId,
        string propertyId,
        out PropertyMapInfo? mapInfo)
    {
        mapInfo = null;
        if (!Objects.TryGetValue(objectId, out var properties))
        {
            return false;
        }
        if (properties == null)
        {
            return false;
        }
        if (!properties.Properties.TryGetValue(propertyId, out mapInfo))
        {
            return false;
        }
        return mapInfo != null;
    }

    [Serialize]
    public Dictionary<string, ObjectProperties?> Objects { get; set; } = new();
}
