using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ObjectLib.ASU.Db.Project;

namespace Prisarix.ASU.ProjectEditor.Roles;

/// <summary>
/// Строка элемента проекта в дереве.
/// </summary>
public interface IElementRow : IProjectRow
{
    /// <summary>
    /// Системный элемент, к которому относится элемент.
    /// </summary>
    DbAsuSystemElement Container { get; }
}
