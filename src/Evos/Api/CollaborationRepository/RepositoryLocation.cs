using System;

namespace Evos.Api.CollaborationRepository;

/// <summary>
/// Where a repository lives: the collaboration server, the project on it and the branch.
/// </summary>
public sealed class RepositoryLocation : IEquatable<RepositoryLocation>
{
    /// <summary>
    /// The branch <paramref name="branch"/> of <paramref name="project"/> on <paramref name="serverUrl"/>.
    /// </summary>
    public RepositoryLocation(string serverUrl, string project, string branch)
    {
        ServerUrl = string.IsNullOrEmpty(serverUrl) ? throw new ArgumentException("The server must be given.", nameof(serverUrl)) : serverUrl;
        Project = string.IsNullOrEmpty(project) ? throw new ArgumentException("The project must be given.", nameof(project)) : project;
        Branch = string.IsNullOrEmpty(branch) ? throw new ArgumentException("The branch must be given.", nameof(branch)) : branch;
    }

    /// <summary> The address of the collaboration server. </summary>
    public string ServerUrl { get; }

    /// <summary> The project on the server. </summary>
    public string Project { get; }

    /// <summary> The branch of the project. </summary>
    public string Branch { get; }

    /// <inheritdoc/>
    public bool Equals(RepositoryLocation? other) =>
        other is not null
        && string.Equals(ServerUrl.TrimEnd('/'), other.ServerUrl.TrimEnd('/'), StringComparison.OrdinalIgnoreCase)
        && Project == other.Project
        && Branch == other.Branch;

    /// <inheritdoc/>
    public override bool Equals(object? obj) => Equals(obj as RepositoryLocation);

    /// <inheritdoc/>
    public override int GetHashCode() => HashCode.Combine(ServerUrl.TrimEnd('/').ToUpperInvariant(), Project, Branch);

    /// <inheritdoc/>
    public override string ToString() => $"{ServerUrl.TrimEnd('/')}/{Project}@{Branch}";
}
