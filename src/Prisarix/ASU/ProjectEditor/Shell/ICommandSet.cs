using System.Collections.Immutable;

using Prisarix.Studio.Tree;

namespace Prisarix.ASU.ProjectEditor.Shell;

/// <summary>
/// Группа кнопок и ее контекстное меню.
/// </summary>
public interface ICommandSet
{
    /// <summary>
    /// Кнопки группы.
    /// </summary>
    ImmutableArray<object> Bar { get; }

    /// <summary>
    /// Пункты меню по правой кнопке для выбранных строк.
    /// </summary>
    ImmutableArray<MenuEntry> MenuOf(ImmutableArray<IItem> rows);
}
