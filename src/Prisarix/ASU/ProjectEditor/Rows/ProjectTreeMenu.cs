/*
 * Builds the context-menu entries for rows of the project tree. The generic overload checks a
 * single row against a fixed, ordered list of candidate entries and keeps those whose condition
 * holds. The array overload serves multi-row selections and offers at most connect and disconnect.
 * Both return an empty list in read-only mode. Every action entry runs its command through
 * commands.RunFromMenu. The connect entry is a nested drop-down: first grouped by cabinet, then
 * listing individual targets, whose labels pass through Verbatim.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.ProjectEditor.Cabinets;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;

namespace Prisarix.ASU.ProjectEditor.Rows;

/// <summary>
/// Контекстное меню для строк дерева проекта.
/// </summary>
internal static class ProjectTreeMenu
{
    /// <summary>
    /// Возвращает контекстное меню для строки дерева.
    /// </summary>
    /// <typeparam name="TRow"> Тип строки дерева.</typeparam>
    /// <param name="row">Строка дерева для контекста.</param>
    /// <param name="commands">Команды редактора проекта.</param>
    /// <param name="isReadOnly">Строки проекта нельзя изменять.</param>
    public static List<ContextMenuCommandItem> Of<TRow>(TRow row,
                                                        IProjectEditorCommands commands,
                                                        bool isReadOnly) where TRow : IItem, IProjectTreeItem
    {
        Guard.ThrowIf.Argument.IsNull(row);
        Guard.ThrowIf.Argument.IsNull(commands);

        // Read-only is checked before ConnectTargetsOf, so no connect targets are computed when
        // nothing may be changed.
        if (isReadOnly)
            return new List<ContextMenuCommandItem>();

        // The single row is wrapped in a one-element array because ConnectTargetsOf and ConnectTo
        // work on row sets. Every target entry's click captures this same array.
        var rows = ImmutableArray.Create<IItem>(row);
        var targets = commands.ConnectTargetsOf(rows);

        // Each candidate is built eagerly, delegate included, even when its flag is false. Where
        // then drops the false pairs, and the array order becomes the menu order. For example,
        // take a row whose only non-default member is a Cabinet with a non-null Element, with the
        // arrangement not shown. It yields "add cabinet" (through ElementForCabinet), "add
        // controller" and "open arrangement", plus "connect to" if targets exist.
        return new[]
        {
            (row.CanHold(SystemElementKind.TerritorialSector),
             Entry(commands,
                   "_splitTerritorially",
                   AsuProjectEditorLocalizationDictionary.РазбитьТерриториально,
                   AsuImages.SplitTerritorially,
                   commands.SplitTerritorially)),

            (row.CanHold(SystemElementKind.FunctionGroup),
             Entry(commands,
                   "_splitFunctionally",
                   AsuProjectEditorLocalizationDictionary.РазбитьФункционально,
                   AsuImages.SplitFunctionally,
                   commands.SplitFunctionally)),

            (row.CanHoldNodes(),
             Entry(commands,
                   "_addNodes",
                   AsuProjectEditorLocalizationDictionary.ДобавитьКомплекс,
                   AsuImages.AddNodes,
                   commands.AddNodes)),

            (row.CanHoldNodes(),
             Entry(commands,
                   "_addDevice",
                   AsuProjectEditorLocalizationDictionary.ДобавитьУстройство,
                   AsuImages.AddDevice,
                   commands.AddDevice)),

            (row.ElementForCabinet is not null,
             Entry(commands,
                   "_addCabinet",
                   AsuProjectEditorLocalizationDictionary.ДобавитьШкаф,
                   AsuImages.AddCabinet,
                   commands.AddCabinet)),

            (row.CanHoldControllers(),
             Entry(commands,
                   "_addController",
                   AsuProjectEditorLocalizationDictionary.ДобавитьКонтроллер,
                   AsuImages.AddController,
                   commands.AddController)),

            (row.CanHoldModules(),
             Entry(commands,
                   "_addModule",
                   AsuDbLocalizationDictionary.Модули,
                   AsuImages.AddModule,
                   commands.AddModule)),

            (!targets.IsEmpty, ConnectEntry(commands, rows, targets)),

            (row.CanDisconnect,
             Entry(commands, "_disconnect", AsuDbLocalizationDictionary.Отключить, AsuImages.Disconnect, commands.Disconnect)),

            ((row.Cabinet is not null) && !commands.ArrangementShown,
             Entry(commands,
                   "_showArrangement",
                   AsuProjectEditorLocalizationDictionary.ОткрытьКомпоновку,
                   AsuImages.Arrangement,
                   commands.ShowArrangement)),

            (row.CanDelete, Entry(commands, "_delete", AsuProjectEditorLocalizationDictionary.Удалить, AsuImages.Delete, commands.DeleteSelected))
        }.Where(entry => entry.Item1)
         .Select(entry => entry.Item2)
         .ToList();
    }

    /// <summary>
    /// Возвращает контекстное меню для строк дерева.
    /// </summary>
    /// <param name="rows">Строки дерева, выбранные в контекстном меню.</param>
    /// <param name="commands">Команды редактора проекта.</param>
    /// <param name="isReadOnly">Строки проекта нельзя изменять.</param>
    public static List<ContextMenuCommandItem> Of(ImmutableArray<IItem> rows,
                                                  IProjectEditorCommands commands,
                                                  bool isReadOnly)
    {
        Guard.ThrowIf.Argument.IsNull(commands);

        var menu = new List<ContextMenuCommandItem>();

        if (isReadOnly)
            return menu;

        // Targets are computed for the whole selection at once, so a single connect entry applies
        // to every selected row.
        var targets = commands.ConnectTargetsOf(rows);

        // Для нескольких строк доступны только подключение и отключение.
        if (!targets.IsEmpty)
            menu.Add(ConnectEntry(commands, rows, targets));

        // Disconnect appears only if every row implements IProjectTreeItem with CanDisconnect
        // true. A row of another type counts as false. On an empty selection, All returns true, so
        // the entry is added.
        if (rows.All(row => (row is IProjectTreeItem { CanDisconnect: true })))
            menu.Add(Entry(commands,
                   "_disconnect",
                   AsuDbLocalizationDictionary.Отключить,
                   AsuImages.Disconnect,
                   commands.Disconnect));

        return menu;
    }

    // Пункт меню с вариантами размещения подключения.
    private static ContextMenuCommandItem ConnectEntry(IProjectEditorCommands commands,
                                                       ImmutableArray<IItem> rows,
                                                       ImmutableArray<ConnectTarget> targets)
    {
        // The top-level "connect to" item has no action of its own. It only holds the per-cabinet
        // sub-menus added below.
        var entry = DropDown("_connectTo", AsuProjectEditorLocalizationDictionary.ПодключитьК, AsuImages.Connect);

        // Выпадающие списки формируются по шкафам внутри пункта меню: выбор шкафа раскрывает перечень вариантов размещения.
        foreach (var group in targets.GroupBy(target => target.Cabinet))
        {
            // GroupBy keeps the order of each cabinet's first appearance and the order of targets
            // within it. For example, targets A1(X), B1(Y), A2(X) give X: A1, A2 and then Y: B1.
            // The casts reach the child list of a drop-down item.
            var cabinet = DropDown("_connectToCabinet", Verbatim(group.Key), AsuImages.Cabinet);
            ((ContextMenuCommandCollection)cabinet).CommandItems.AddRange(group.Select(target => TargetEntry(commands, rows, target)));

            ((ContextMenuCommandCollection)entry).CommandItems.Add(cabinet);
        }

        return entry;
    }

    // Одиночный вариант размещения подключения в выпадающем перечне.
    private static ContextMenuCommandItem TargetEntry(IProjectEditorCommands commands,
                                                      ImmutableArray<IItem> rows,
                                                      ConnectTarget target)
    {
        // The click captures both the selected rows and this target, so choosing it connects
        // exactly that selection to that target.
        var item = new ContextMenuCommandItem("_connectToTarget",
                                              Verbatim(target.Text),
                                              new MenuItemClickDelegate(_ => commands.RunFromMenu(() => commands.ConnectTo(rows, target))));

        // An image is assigned only when the target supplies one. Otherwise the item keeps the
        // constructor's default.
        if (target.Image is { } image)
            item.Image = image;

        return item;
    }

    // Удваивает подчеркивания, чтобы они не превращались в клавиши доступа меню.
    private static string Verbatim(string name) => name.Replace("_", "__", StringComparison.Ordinal);

    // Пункт меню с раскрывающимся перечнем действий.
    private static ContextMenuCommandItem DropDown(string name, object text, AsuImages image)
    {
        // The null action makes the item do nothing on click. The DropDown type makes it open its
        // child list instead.
        return new ContextMenuCommandItem(name, text, image, null)
        {
            CommandType = ContextMenuCommandItemType.DropDown
        };
    }

    // Простой пункт меню с выполнением действия.
    private static ContextMenuCommandItem Entry(IProjectEditorCommands commands, string name, Enum text, AsuImages image, Action command)
    {
        // The text is an Enum key resolved by the menu. The command is not called directly but is
        // handed to RunFromMenu when the item is clicked.
        return new ContextMenuCommandItem(name, text, image, _ => commands.RunFromMenu(command));
    }
}
