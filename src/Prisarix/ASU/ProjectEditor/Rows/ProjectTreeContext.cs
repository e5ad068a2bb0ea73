using System.Collections.Immutable;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Systems;
using Prisarix.ASU.ProjectEditor.Cabinets;
using Prisarix.ASU.ProjectEditor.Nodes;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.Utils;

namespace Prisarix.ASU.ProjectEditor.Rows;

/// <summary>
/// Общий контекст элементов дерева проекта в окне редактора проекта.
/// </summary>
public sealed class ProjectTreeContext
{
    /// <summary>
    /// Конструктор класса.
    /// </summary>
    /// <param name="model">Модель редактирования проекта.</param>
    /// <param name="dialogs">Интерфейс для показа диалоговых окон.</param>
    /// <param name="commands">Интерфейс команд редактора проекта.</param>
    public ProjectTreeContext(
        AsuProjectModel model,
        IProjectEditorDialogs dialogs,
        IProjectEditorCommands commands)
    {
        // All three are required because tree rows reach the model, dialogs and commands through
        // this shared context.
        Guard.ThrowIf.Argument.IsNull(model);
        Guard.ThrowIf.Argument.IsNull(dialogs);
        Guard.ThrowIf.Argument.IsNull(commands);

        Model = model;
        Dialogs = dialogs;
        Commands = commands;
    }

    /// <summary>Модель редактирования проекта.</summary>
    public AsuProjectModel Model { get; }

    /// <summary>Интерфейс для показа диалоговых окон.</summary>
    public IProjectEditorDialogs Dialogs { get; }

    /// <summary>Интерфейс команд редактора проекта.</summary>
    public IProjectEditorCommands Commands { get; }
}

/// <summary>
/// Расширения элемента дерева проекта.
/// </summary>
public static class ProjectTreeItemExtensions
{
    /// <summary>На элементе дерева можно разместить системный элемент указанного типа.</summary>
    public static bool CanHold(this IProjectTreeItem row, SystemElementKind kind)
    {
        Guard.ThrowIf.Argument.IsNull(row);

        // Rows without a container can hold no system element; otherwise the kind being placed
        // decides whether it fits the container's kind.
        return (row.Container is not null) && kind.CanPlace(row.Container.Kind);
    }

    /// <summary>На элементе дерева можно разместить комплекс.</summary>
    public static bool CanHoldNodes(this IProjectTreeItem row)
    {
        Guard.ThrowIf.Argument.IsNull(row);

        // Nodes and devices both use this check, so they appear in the menu together.
        return row.Container is { } container && container.Kind.CanHoldNodes();
    }

    /// <summary>На элементе дерева можно разместить контроллер.</summary>
    public static bool CanHoldControllers(this IProjectTreeItem row)
    {
        Guard.ThrowIf.Argument.IsNull(row);

        // Controllers go only into cabinets, so any row that reports a cabinet qualifies, whatever
        // else it is.
        return row.Cabinet is not null;
    }

    /// <summary>На элементе дерева можно разместить модуль.</summary>
    public static bool CanHoldModules(this IProjectTreeItem row)
    {
        Guard.ThrowIf.Argument.IsNull(row);

        // Modules need a module place; rows that do not override ModulePlace return null and never
        // offer modules.
        return row.ModulePlace is not null;
    }

    /// <summary>Определяет цвет текста шкафного узла.</summary>
    public static CwColor CabinetTextColor(this IProjectTreeItem row, CwColor color)
    {
        Guard.ThrowIf.Argument.IsNull(row);

        // Rows with no signal target are shown dimmed so they read as not accepting signals; the
        // given color is used otherwise.
        return (row.SignalTarget is null) ? CwColors.DimGray : color;
    }
}
