using System.Collections.Generic;
using Eldeza.ModelsRepository.Families;

namespace Eldeza.ModelsRepository.Connection;

/// <summary>
/// Reads the contents of an open models repository.
/// </summary>
public interface IRepositoryReadAccess
{
    /// <summary> The family descriptions stored in the repository. </summary>
    IEnumerable<IFamilyDescription> FamilyDescriptions { get; }
}
