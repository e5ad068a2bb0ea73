using System;
using System.Collections.Generic;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.Families;

/// <summary>
/// What a custom family offers users besides its properties.
/// </summary>
public enum CustomOptionType
{
    /// <summary> No option given. </summary>
    Unspecified,
}

/// <summary>
/// A family description that a client creates in the repository and fills with properties.
/// </summary>
public interface ICustomFamilyDescription
{
    /// <summary> The id of the family's facade. </summary>
    FamilyFacadeId FacadeId { get; set; }

    /// <summary> Adds a property of the type <paramref name="typeDefinitionId"/> under <paramref name="fieldId"/>. </summary>
    IRepositoryPropertyDescription AddPropertyDescription(DataValueFieldId fieldId, Guid typeDefinitionId, string name);

    /// <summary> The description as it is read from the repository. </summary>
    IFamilyDescription AsReadOnly();
}

/// <summary>
/// A property description of a custom family, editable while the family is created.
/// </summary>
public interface IRepositoryPropertyDescription
{
    string? Clarification { get; set; }

    string? CategoryName { get; set; }

    /// <summary> The allowed values of an enumeration property. </summary>
    IEnumerable<object> RangeValidValues { get; set; }
}
