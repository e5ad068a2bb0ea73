using System;
using System.Collections.Generic;
using Eldeza.ModelsRepository.Families;

namespace Eldeza.ModelsRepository.Connection;

/// <summary>
/// A read connection to an open models repository; dispose it to release the repository.
/// </summary>
public interface IRepositoryReadConnection : IDisposable
{
    /// <summary> The family descriptions stored in the repository. </summary>
    IEnumerable<IFamilyDescription> FamilyDescriptions { get; }
}
