using System;
using Eldeza.Core.Container.ProjectScope;

namespace Eldeza.ModelsRepository.Connection;

/// <summary>
/// The location of a project's repository: the full path of its repository file.
/// </summary>
public sealed class ProjectLocation : IProjectLocation
{
    public ProjectLocation(string filePath)
    {
        if (string.IsNullOrEmpty(filePath)) throw new ArgumentException("The repository file must be named.", nameof(filePath));
        FilePath = filePath;
    }

    /// <summary> The full path of the repository file. </summary>
    public string FilePath { get; }

    public override string ToString() => FilePath;
}
