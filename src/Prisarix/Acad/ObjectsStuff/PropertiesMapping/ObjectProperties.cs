/*
 * One object type's serialized mapping from property id to display info; values may be null.
 */
using System;
using System.Collections.Generic;
using Prisarix.Studio.Attributes;

namespace Prisarix.Acad.ObjectsStuff.PropertiesMapping;

[Serializable]
public sealed class ObjectProperties
{
    [Serialize]
    public Dictionary<string, PropertyMapInfo?> Properties { get; set; } = new();
}
