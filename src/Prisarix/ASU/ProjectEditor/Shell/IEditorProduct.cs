using System;
using System.Collections.Immutable;
using Prisarix.ASU.ProjectEditor.Shell.Checks;
using Prisarix.Studio.Tree;

namespace Prisarix.ASU.ProjectEditor.Shell;

/// <summary>
/// Продукт редактора: модуль окна редактора, вида проекта.
/// </summary>
public interface IEditorProduct
{
    /// <summary>
    /// Заголовок.
    /// </summary>
    string Title { get; }

    /// <summary>
    /// Вкладки этапов проектирования.
    /// </summary>
    ImmutableArray<IEditorTab> Tabs { get; }

    /// <summary>
    /// Панели свойств.
    /// </summary>
    ImmutableArray<IEditorPanel> Panels { get; }

    /// <summary>
    /// Группы кнопок.
    /// </summary>
    ImmutableArray<ICommandSet> CommandSets { get; }

    /// <summary>
    /// Подсказка к кнопкам.
    /// </summary>
    GuideTip? CommandsGuideTip { get; }

    /// <summary>
    /// Заголовок дерева.
    /// </summary>
    object? TreeHeader { get; }

    /// <summary>
    /// Файлы шаблонов.
    /// </summary>
    ImmutableArray<Uri> Templates { get; }

    /// <summary>
    /// Проверки проекта.
    /// </summary>
    EditorChecks Checks { get; }

    /// <summary>
    /// Проект изменился.
    /// </summary>
    event EventHandler Changed;

    /// <summary>
    /// Перестраивает модель проекта и возвращает поиск ошибок по ней.
    /// </summary>
    IFaultFinder Rebuild();

    /// <summary>
    /// Переносит строки на целевую строку.
    /// </summary>
    void Drop(ImmutableArray<IItem> rows, IItem target);

    /// <summary>
    /// Можно ли перенести строки на целевую строку.
    /// </summary>
    bool CanDrop(ImmutableArray<IItem> rows, IItem target);

    /// <summary>
    /// Перестраивает деревья вкладок.
    /// </summary>
    void RebuildTrees();

    /// <summary>
    /// Показывает проект целиком.
    /// </summary>
    bool ShowWhole();

    /// <summary>
    /// Переходит к строке.
    /// </summary>
    bool Bring(IItem row);

    /// <summary>
    /// Путь к строкам в дереве или null.
    /// </summary>
    SelectionPath? PathOf(ImmutableArray<IItem> rows);

    /// <summary>
    /// Показывает ошибку проекта вне дерева.
    /// </summary>
    bool ShowOutside(ProjectFault fault);
}
