/*
 * Builds the two add commands of the composition view, one for nodes from a template and one for
 * devices from a record. Both are exposed as a toolbar drop-down and as context-menu entries. They
 * share the HoldNodes guard, so they are offered only when exactly one row is selected and that
 * row can hold nodes. Each add action reads the selected row's container, asks the dialogs for the
 * source and then for a count, and stops quietly if any step returns null. It then adds through
 * the model and brings up the first added item.
 */
using System;
using System.Collections.Immutable;
using System.Windows.Input;
using Prisarix.ASU.Core.ProjectModel.Kinds;
using Prisarix.ASU.Core.ProjectModel.Tables;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ASU.ProjectEditor.Roles;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.Studio.Tree;
using Prisarix.ASU.Core.ProjectModel;

namespace Prisarix.ASU.ProjectEditor.Nodes;

/// <summary>
/// Команды «Состава»: выпадающий список «Добавить» панели и пункты контекстного меню
/// «Добавить комплекс» и «Добавить устройство». Добавление доступно только в строке элемента.
/// </summary>
public sealed class NodeCommands : ICommandSet
{
    private readonly AsuProjectModel _model;
    private readonly INodeDialogs _dialogs;
    private readonly IEditorSelection _selection;
    private readonly EditorCommand _addNodes;
    private readonly EditorCommand _addDevice;

    internal NodeCommands(CommandServices services, INodeDialogs dialogs)
    {
        ArgumentNullException.ThrowIfNull(services);
        ArgumentNullException.ThrowIfNull(dialogs);
        _model = services.Model;
        _dialogs = dialogs;
        _selection = services.Selection;
        // The command name comes from the field name through nameof, so renaming the field changes
        // the name the menu label carries.
        _addNodes = new EditorCommand(
            new MenuLabel(nameof(_addNodes), AsuProjectEditorLocalizationDictionary.ДобавитьКомплекс, NodeImages.AddNodes),
            CommandGroup.Add, HoldNodes, AddNodes);
        _addDevice = new EditorCommand(
            new MenuLabel(nameof(_addDevice), AsuProjectEditorLocalizationDictionary.ДобавитьУстройство, NodeImages.AddDevice),
            CommandGroup.Add, HoldNodes, AddDevice);
        // The ICommand objects bound to the selection are reused by the drop-down buttons below,
        // so the toolbar and the public properties share one enable state.
        AddNodesCommand = _addNodes.On(_selection);
        AddDeviceCommand = _addDevice.On(_selection);
        Add = new CommandDropDown(
            new BarLabel(
                AsuProjectEditorLocalizationDictionary.Добавить,
                AsuProjectEditorLocalizationDictionary.ДобавитьКомплексИлиУстройство,
                "AddNodesIcon"),
            [
                new CommandButton(
                    new BarLabel(
                        AsuProjectEditorLocalizationDictionary.Комплекс,
                        AsuProjectEditorLocalizationDictionary.ДобавитьКомплексИзБазы,
                        NodeImages.AddNodes),
                    AddNodesCommand),
                new CommandButton(
                    new BarLabel(
                        AsuProjectEditorLocalizationDictionary.Устройство,
                        AsuProjectEditorLocalizationDictionary.ДобавитьУстройствоИзБазы,
                        NodeImages.AddDevice),
                    AddDeviceCommand)
            ]);
        // The bar holds only the drop-down; the two commands reach it through its buttons.
        Bar = [Add];
    }

    public ImmutableArray<object> Bar { get; }

    public CommandDropDown Add { get; }

    public ICommand AddNodesCommand { get; }

    public ICommand AddDeviceCommand { get; }

    /// <summary>
    /// Context-menu entries are built from the same two commands with the rows under the cursor, so
    /// the HoldNodes rule applies there too.
    /// </summary>
    public ImmutableArray<MenuEntry> MenuOf(ImmutableArray<IItem> rows) =>
        EditorCommand.EntriesFor(rows, _addNodes, _addDevice);

    public void AddNodes()
    {
        // The action re-reads the current selection instead of the rows checked by HoldNodes. A
        // row that is not an IElementRow, or one with no container, ends the action.
        var element = (_selection.SelectedRow as IElementRow)?.Container;
        if (element is null)
            return;
        var template = _dialogs.PickTemplate();
        if (template is null)
            return;
        var count = _dialogs.AskInstanceCount(NodeCountQuestions.Nodes);
        if (count is null)
            return;
        // The count from the dialog goes straight to the model, which returns the added instances
        // in a list.
        var added = _model.Nodes.AddNodes(element, template, count.Value);
        // The key of the first added item is cast to a tree row key to bring that row up in the
        // view.
        _selection.Show((TreeRowKey)added[0].Key());
    }

    public void AddDevice()
    {
        var element = (_selection.SelectedRow as IElementRow)?.Container;
        if (element is null)
            return;
        var record = _dialogs.PickRecord(StandaloneDeviceKind.Tables);
        if (record is null)
            return;
        var count = _dialogs.AskInstanceCount(NodeCountQuestions.Devices);
        if (count is null)
            return;
        var added = _model.Nodes.AddDevices(element, record, count.Value);
        _selection.Show((TreeRowKey)added[0].Key());
    }

    /// <summary>Команды действуют для единственной выделенной строки, которая может держать комплексы.</summary>
    private static bool HoldNodes(ImmutableArray<IItem> rows) =>
        rows.Length == 1 && rows[0] is IProjectRow row && row.CanHoldNodes();
}
