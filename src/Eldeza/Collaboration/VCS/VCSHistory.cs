using System;
using System.Collections.Generic;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;

namespace Eldeza.Collaboration.VCS;

/// <summary>
/// A branch of a repository's history, local or pulled from the server.
/// </summary>
public sealed class Branch
{
    public Branch(BranchId id, string branchName)
    {
        Id = id ?? throw new ArgumentNullException(nameof(id));
        BranchName = branchName ?? throw new ArgumentNullException(nameof(branchName));
    }

    public BranchId Id { get; }

    public string BranchName { get; }

    public override string ToString() => BranchName;
}

/// <summary>
/// A commit of a repository's history and the branch it was made on.
/// </summary>
public sealed class Commit
{
    public Commit(CommitId id, BranchId branchId)
    {
        Id = id ?? throw new ArgumentNullException(nameof(id));
        BranchId = branchId ?? throw new ArgumentNullException(nameof(branchId));
    }

    public CommitId Id { get; }

    public BranchId BranchId { get; }

    public override string ToString() => Id.ToString();
}

/// <summary>
/// The collaboration server a repository pulls from and pushes to, and the project on it.
/// </summary>
public sealed class ServerConfiguration
{
    public ServerConfiguration(string serverUrl, string remoteProjectName)
    {
        ServerUrl = serverUrl ?? throw new ArgumentNullException(nameof(serverUrl));
        RemoteProjectName = remoteProjectName ?? throw new ArgumentNullException(nameof(remoteProjectName));
    }

    public string ServerUrl { get; }

    public string RemoteProjectName { get; }

    public override string ToString() => $"{ServerUrl}/{RemoteProjectName}";
}

/// <summary>
/// A local write transaction not committed yet: what it did and the changes (operations) it made.
/// </summary>
public sealed class VCSTransaction
{
    public VCSTransaction(Guid id, TransactionDescription description, IReadOnlyList<object> operations)
    {
        Id = id;
        Description = description;
        Operations = operations ?? throw new ArgumentNullException(nameof(operations));
    }

    public Guid Id { get; }

    public TransactionDescription Description { get; }

    /// <summary> The changes the transaction made, in order. </summary>
    public IReadOnlyList<object> Operations { get; }

    public override string ToString() => $"{Description} {Id} ({Operations.Count} operations)";
}
