using System;
using Prisarix.ASU.Core.ProjectModel.Store;

namespace Prisarix.ASU.ProjectEditor.Shell;

/// <summary>
/// A tree row by identity: its project row, its part, its detail and what kind of row it is.
/// </summary>
public readonly record struct TreeRowKey (ProjectRowKey Row, int? Part = null, ProjectRowKey? Detail = null, Object Kind = null)
{
    /// <summary>A tree row stands for its project row by an ordinary row of it.</summary>
    public static implicit operator TreeRowKey (ProjectRowKey row) => new(row);
}
