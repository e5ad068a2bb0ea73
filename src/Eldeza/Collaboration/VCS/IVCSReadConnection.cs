using System;
using System.Collections.Generic;
using Eldeza.ModelsRepository;

namespace Eldeza.Collaboration.VCS;

/// <summary>
/// A concurrent repository under version control. The repository engine supplies the implementation.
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
    /// <summary> The server the repository is bound to, or null when it has none. </summary>
    ServerConfiguration? GetCurrentServerConfiguration();

    /// <summary> The branches, local and pulled. </summary>
    IReadOnlyList<Branch> GetBranches();

    /// <summary> The branch <paramref name="branchId"/>. </summary>
    Branch GetBranch(BranchId branchId);

    /// <summary> The commits of every branch, oldest first. </summary>
    IReadOnlyList<Commit> GetCommits();

    /// <summary> The commit <paramref name="commitId"/>. </summary>
    Commit GetCommit(CommitId commitId);

    /// <summary> The commit the working copy stands on. </summary>
    CommitId GetCurrentCommitId();

    /// <summary> The local transactions not committed yet, oldest first. </summary>
    IReadOnlyList<VCSTransaction> LocalUncommittedChanges();
}

/// <summary>
/// The history of a concurrent repository.
/// </summary>
public static class ConcurrentRepositoryVCSExtensions
{
    /// <summary>
    /// Opens a connection that reads the history of <paramref name="repository"/>.
    /// </summary>
    /// <exception cref="NotSupportedException">The repository is not under version control.</exception>
    public static IVCSReadConnection VCSReadConnection(this IConcurrentRepository repository)
    {
        if (repository == null) throw new ArgumentNullException(nameof(repository));
        return repository is IConcurrentVCSRepository vcsRepository
            ? vcsRepository.VCSReadConnection()
            : throw new NotSupportedException($"The repository '{repository}' is not under version control.");
    }
}
