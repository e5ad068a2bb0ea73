using System;
using System.Collections.Generic;
using Evos.Collaboration.Core.Operations;
using Evos.ModelsRepository.DataProvider;

namespace Evos.Collaboration.VCS;

/// <summary>
/// A concurrent repository under version control: its local transactions are kept until they are
/// committed.
/// </summary>
public interface IConcurrentVCSRepository
{
    /// <summary> Opens a connection that reads the repository's history. </summary>
    IVCSReadConnection VCSReadConnection();
}

/// <summary>
/// Reads the history of a repository under version control; dispose it to release the repository.
/// </summary>
public interface IVCSReadConnection : IDisposable
{
    /// <summary> The local transactions not committed yet, oldest first. </summary>
    IEnumerable<VCSTransaction> LocalUncommittedChanges();
}

/// <summary>
/// A write transaction of the repository's history: what it did and its operations in order.
/// </summary>
public sealed class VCSTransaction
{
    public VCSTransaction(Guid id, TransactionDescription description, IReadOnlyList<Operation> operations)
    {
        Id = id;
        Description = description;
        Operations = operations ?? throw new ArgumentNullException(nameof(operations));
    }

    public Guid Id { get; }

    public TransactionDescription Description { get; }

    public IReadOnlyList<Operation> Operations { get; }

    public override string ToString() => $"{Description} {Id} ({Operations.Count} operations)";
}
