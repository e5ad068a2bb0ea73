using System;
using System.Collections.Generic;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.ObjectsProperties;

/// <summary>
/// The description of a property of a repository family.
/// </summary>
public interface IPropertyDescription
{
    DataValueFieldId PropertyId { get; }

    string Name { get; }

    string? CategoryName { get; }

    string? Clarification { get; }

    /// <summary> The type of the property's values. </summary>
    Type ValueType { get; }

    /// <summary> The id of the type definition of the property's values. </summary>
    Guid ValueTypeDefinitionId { get; }

    /// <summary> The allowed values of an enumeration property. </summary>
    IEnumerable<object> RangeValidValues { get; }
}
