using System.Collections.Generic;
using Evos.ModelsRepository.DataProvider;
using Evos.ModelsRepository.ObjectsProperties;

namespace Evos.ModelsRepository.Families;

/// <summary>
/// The description of a family of the repository: a named set of properties.
/// </summary>
public interface IFamilyDescription
{
    string Name { get; }

    IEnumerable<IPropertyDescription> Properties { get; }
}

/// <summary>
/// A family attached to a repository object, with its values.
/// </summary>
public interface IFamily
{
    /// <summary> The family's own object. </summary>
    FamilyId Id { get; }

    IFamilyDescription FamilyDescription { get; }

    /// <summary> The value of the field <paramref name="fieldId"/>, or null when it has none. </summary>
    object? GetValue(DataValueFieldId fieldId);
}
