using Prisarix.ASU.Core.ProjectModel.Systems;
using Prisarix.ASU.ProjectEditor.Shell;

namespace Prisarix.ASU.ProjectEditor.Roles;

/// <summary>
/// Строка ветви в дереве.
/// </summary>
public interface IBranchRow : IProjectRow
{
    /// <summary>
    /// Ветвь модели.
    /// </summary>
    Branch Branch { get; }
}
