using Prisarix.ASU.Arrangement;
using Prisarix.ASU.ProjectEditor.Shell;

namespace Prisarix.ASU.ProjectEditor.Roles;

/// <summary>
/// Строка дерева, чье изображение зависит от размещения на плане.
/// </summary>
public interface IArrangedRow : IProjectRow
{
    /// <summary>
    /// Позиция на плане, если она есть.
    /// </summary>
    ArrangedKey? Arranged { get; }
}
