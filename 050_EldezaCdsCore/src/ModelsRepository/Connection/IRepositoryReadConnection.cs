using System;

namespace Eldeza.ModelsRepository.Connection;

/// <summary>
/// A read connection to an open models repository; dispose it to release the repository.
/// </summary>
public interface IRepositoryReadConnection : IRepositoryReadAccess, IDisposable
{
}
