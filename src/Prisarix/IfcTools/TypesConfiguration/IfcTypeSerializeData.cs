/*
 * Serializable record of one mapping entry: CwType, IFC type, special type and its value, all held
 * as strings.
 */
using System;
using Prisarix.Studio.Attributes;

namespace Prisarix.IfcTools.TypesConfiguration;

[Serializable]
public sealed class IfcTypeSerializeData
{
    [Serialize]
    public string CwType { get; set; }

    [Serialize]
    public string IfcType { get; set; }

    [Serialize]
    public string IfcSpecialType { get; set; }

    [Serialize]
    public string IfcSpecialTypeValue { get; set; }
}
