using System;
using Eldeza.ModelsRepository.Connection;

namespace Eldeza.ModelsRepository;

/// <summary>
/// A models repository that several writers may open at once. The repository engine supplies the
/// implementation.
/// </summary>
public interface IConcurrentRepository : IDisposable
{
    /// <summary>
    /// Opens a read connection. With <paramref name="includeHidden"/> the families the repository
    /// hides from users are read too.
    /// </summary>
    IRepositoryReadConnection ReadConnection(bool includeHidden = false);
}
