using System.Collections.Immutable;
using System.ComponentModel;

using Prisarix.Studio.Tree;

namespace Prisarix.ASU.ProjectEditor.Shell;

/// <summary>
/// Вкладка этапа проектирования.
/// </summary>
public interface IEditorTab : INotifyPropertyChanged
{
    /// <summary>
    /// Заголовок вкладки.
    /// </summary>
    string Title { get; }

    /// <summary>
    /// Строки дерева вкладки.
    /// </summary>
    ImmutableArray<IItem> Roots { get; }

    /// <summary>
    /// Подсказка вкладки.
    /// </summary>
    string Placeholder { get; }

    /// <summary>
    /// Подсказка по вкладке.
    /// </summary>
    GuideTip? GuideTip { get; }

    /// <summary>
    /// Группы кнопок вкладки.
    /// </summary>
    ImmutableArray<ICommandSet> CommandSets { get; }

    /// <summary>
    /// Панель свойств вкладки.
    /// </summary>
    IEditorPanel Panel { get; }

    /// <summary>
    /// Открывает вкладку.
    /// </summary>
    void Open();
}
