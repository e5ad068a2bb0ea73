using System;

namespace Evos.Api.CollaborationRepository;

/// <summary>
/// Where a model lives: the collaboration server's address, the project on it and the branch.
/// </summary>
public sealed class RepositoryLocation
{
    /// <param name="serverUrl">The collaboration server, e.g. "http://127.0.0.1:5100".</param>
    /// <param name="project">The project on the server.</param>
    /// <param name="branch">The branch of the project.</param>
    /// <exception cref="ArgumentException">A value is null, empty or blank.</exception>
    public RepositoryLocation(string serverUrl, string project, string branch)
    {
        ServerUrl = Require(serverUrl, nameof(serverUrl));
        Project = Require(project, nameof(project));
        Branch = Require(branch, nameof(branch));
    }

    public string ServerUrl { get; }

    public string Project { get; }

    public string Branch { get; }

    /// <inheritdoc/>
    public override string ToString() => $"{ServerUrl} / {Project} / {Branch}";

    private static string Require(string value, string name)
    {
        if (string.IsNullOrWhiteSpace(value))
        {
            throw new ArgumentException("The value must not be empty.", name);
        }

        return value;
    }
}
