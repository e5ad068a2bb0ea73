using System.Collections.Generic;
using Eldeza.ModelsRepository.ObjectsProperties;

namespace Eldeza.ModelsRepository.Families;

/// <summary>
/// A family attached to a repository object: its description and its properties.
/// </summary>
public interface IFamily
{
    IFamilyDescription FamilyDescription { get; }

    /// <summary> The family's properties on the object. </summary>
    IEnumerable<IPropertyInstance> GetProperties();

    /// <summary> The family as the repository object itself (not a read-only view). </summary>
    IFamily AsRepositoryObject();
}
