using System;
using System.Collections.Generic;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;

namespace Eldeza.ModelsRepository.Families;

/// <summary>
/// The description of a family stored in the repository.
/// </summary>
public interface IFamilyDescription
{
    /// <summary> The id of the family's facade. </summary>
    FamilyFacadeId FacadeId { get; }

    string Name { get; }

    /// <summary> The type that represents the family. </summary>
    Type FamilyType { get; }

    /// <summary> True when an object may carry the family once only. </summary>
    bool IsSingleFamily { get; }

    /// <summary> The descriptions of the family's properties. </summary>
    IEnumerable<IPropertyDescription> Properties { get; }
}
