/*
 * Serializable list of mapping entries, initialized empty rather than null.
 */
using System;
using System.Collections.Generic;
using Prisarix.Studio.Attributes;

namespace Prisarix.IfcTools.TypesConfiguration;

[Serializable]
public sealed class IfcTypesSerializeData
{
    [Serialize]
    public List<IfcTypeSerializeData> TypeInfos { get; set; } = new();
}
