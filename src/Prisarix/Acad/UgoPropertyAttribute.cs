using System;

namespace Prisarix.Acad;

/// <summary>
/// Marks a property that is stored with the object in the drawing. The UGO type installer reads
/// the property kind and item type, writes the stored field code into <see cref="Type"/>, and takes
/// the default value from <see cref="DefValue"/> or, when none is given, from a prototype object.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public sealed class UgoPropertyAttribute : Attribute
{
    /// <summary>
    /// Default value of the stored field; <see cref="System.Type.Missing"/> means none is given.
    /// </summary>
    public object DefValue { get; set; } = System.Type.Missing;

    /// <summary>
    /// Kind of the property; a plain property by default.
    /// </summary>
    public PropertyType PrpType { get; set; } = PropertyType.Property;

    /// <summary>
    /// Type of the items of a collection or nested property, when the property type does not tell it.
    /// </summary>
    public Type ItemType { get; set; }

    /// <summary>
    /// Code of the stored field, set by the UGO type installer from the property type.
    /// </summary>
    public DF_Type Type { get; set; }
}
