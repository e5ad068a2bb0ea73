using Eldeza.Collaboration.VCS;
using Eldeza.RepositoryCommands.VCS;

namespace Eldeza.Api.Repository.VCS;

/// <summary>
/// The version control (checkout, commit, push) of an open repository.
/// </summary>
public interface IApiRepositoryVCSController
{
    /// <summary>
    /// Binds the repository to the project <paramref name="remoteProjectName"/> of the server
    /// <paramref name="serverUrl"/>; with <paramref name="replaceExisting"/> false a repository that is
    /// bound already is left as it is and false is returned.
    /// </summary>
    bool SetServerConfiguration(bool replaceExisting, string serverUrl, string remoteProjectName);

    /// <summary> Pulls the server's commits; <paramref name="result"/> tells how the server answered. </summary>
    bool Pull(out CommandResult result);

    /// <summary> Moves the working copy to the commit <paramref name="commitId"/>. </summary>
    bool Checkout(CommitId commitId);

    /// <summary> Commits the local uncommitted transactions to the current branch. </summary>
    bool CreateCommit(string message);

    /// <summary> Pushes every local commit; <paramref name="result"/> tells how the server answered. </summary>
    bool PushAll(out CommandResult result);
}
