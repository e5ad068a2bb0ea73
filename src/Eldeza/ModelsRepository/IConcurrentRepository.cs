using System;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;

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

    /// <summary>
    /// Runs <paramref name="transaction"/> with the write access and commits what it wrote; when it
    /// throws, nothing it wrote is kept and false is returned.
    /// </summary>
    bool TryExecuteTransaction(Action<RepositoryWriteAccess> transaction, TransactionInfo info);
}
