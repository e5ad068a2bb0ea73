/*
 * Shows one node instance as a composite tree row. Its key, parent key, branch, devices and signal
 * connections are read from the wrapped node on each access. Deletion, property objects and
 * context menus are handed to the project model and command menu, taken from a NodeRowServices
 * bundle at construction. The row reports itself deletable both alone and together with others,
 * offers no signals to move and does not delete content. NodeRowKeys builds the key of a device
 * row under a node, and uses the plain node key for a standalone node.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Prisarix.ASU.ProjectEditor.Cables;
using Prisarix.ASU.ProjectEditor.Roles;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Marking;
using Prisarix.ASU.Core.ProjectModel.Nodes;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ASU.Core.ProjectModel.Store;
using Prisarix.ASU.Core.ProjectModel.Systems;
using Prisarix.ASU.Core.ProjectModel.Tables;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.ASU.Db.Rows;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;

namespace Prisarix.ASU.ProjectEditor.Nodes;

/// <summary>
/// Строка дерева для экземпляра узла.
/// </summary>
public sealed class NodeInstanceTreeItem : ItemComposite, IProjectRow, IKeyedRow<TreeRowKey>, ISignalRow, IBranchRow, IDeletableRow
{
    /// <summary>
    /// Model, editor dialogs and menu come from services.Rows. Cable dialogs are kept apart because
    /// only the controlled-node property object takes them.
    /// </summary>
    private readonly AsuProjectModel _model;
    private readonly IEditorDialogs _dialogs;
    private readonly ICableDialogs _cableDialogs;
    private readonly CommandMenu _menu;

    public NodeInstanceTreeItem(DbAsuNodeInstance node, NodeRowServices services)
    {
        Guard.ThrowIf.Argument.IsNull(node, nameof(node));
        Guard.ThrowIf.Argument.IsNull(services, nameof(services));

        (Node, _model, _dialogs, _cableDialogs, _menu) = (
            node,
            services.Rows.Model,
            services.Rows.Dialogs,
            services.CableDialogs,
            services.Rows.Menu);
    }

    public DbAsuNodeInstance Node { get; }

    /// <inheritdoc />
    public override string Text => Node.DisplayText();

    public override IEnumerable<Enum> Images => Node.Images();
    
    public TreeRowKey Key => Node.Key();

    /// <summary>
    /// Null when the node has no element; otherwise the element's own key.
    /// </summary>
    public TreeRowKey? ParentKey => Node.Element?.Key();

    public Branch? Branch => Branch.Of(Node);

    /// <summary>
    /// The single node is wrapped in a one-element array, so the device list covers only this node.
    /// </summary>
    public ImmutableArray<NodeDevice> Devices => NodeDevices.Of([Node]);
    
    public ImmutableArray<DeviceConnection> Signals => NodeConnections.Connections(Node);
    
    public bool CanDelete => true;

    public bool CanDeleteWithOthers => true;

    /// <summary>
    /// Built on every read, so the prompt always carries the current Text.
    /// </summary>
    public string DeleteQuestion => string.Format(AsuProjectEditorLocalizationDictionary.УдалитьОбъект.GetLocalizedString(), Text);

    /// <summary>
    /// Returns a new property object on each call. A node for which BringsControllers returns true
    /// gets ControlledNodeProperties with cable dialogs; any other node gets NodeInstanceProperties
    /// with editor dialogs.
    /// </summary>
    public object CreateProperties() => Node.BringsControllers()
        ? new ControlledNodeProperties(_model, Node, _cableDialogs)
        : new NodeInstanceProperties(_model, Node, _dialogs);

    /// <summary>
    /// Passes on the model's result; the row holds no state of its own to clear.
    /// </summary>
    public bool Delete() => _model.Nodes.DeleteNode(Node);

    /// <inheritdoc />
    public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly) =>
        _menu.Of(this, isReadOnly);

    /// <inheritdoc />
    public override IEnumerable<ContextMenuCommandItem> GetMenuItems(bool isReadOnly,
        List<IItem> selectedObjects)
    {
        Guard.ThrowIf.Argument.IsNull(selectedObjects, nameof(selectedObjects));

        // The multi-select menu is built from a copy of the whole selection, not from this row
        // alone.
        return _menu.Of([..selectedObjects], isReadOnly);
    }

    /// <inheritdoc/>
    ImmutableArray<DeviceConnection> ISignalRow.SignalsToMove => ImmutableArray<DeviceConnection>.Empty;

    /// <inheritdoc/>
    DeviceConnection? ISignalRow.Signal => null;

    /// <inheritdoc/>
    bool IDeletableRow.DeletesContent => false;
}

/// <summary>Пара услуг, без которой не живет ни одна строка дерева.</summary>
/// <param name="Rows">Услуги строк: модель проекта и окна диалогов.</param>
/// <param name="CableDialogs">Диалоги кабелей.</param>
public sealed record NodeRowServices(RowServices Rows, ICableDialogs CableDialogs);

public static class NodeRowKeys
{
    /// <summary>
    /// Ключ строки прибора: у самостоятельного прибора — ключ узла,
    /// иначе ключ узла вместе с номером позиции.
    /// </summary>
    public static TreeRowKey Of(DbAsuNodeInstance node, DbAsuNodeTemplateUnit unit)
    {
        // Both arguments must be non-null even when the unit is not used, as for a standalone
        // node.
        Guard.ThrowIf.Argument.IsNull(node, nameof(node));
        Guard.ThrowIf.Argument.IsNull(unit, nameof(unit));

        // Example: for a node that is not standalone and a unit whose UnitId is 3, the key pairs
        // the node key with 3. A standalone node yields the node key alone, whatever the unit.
        return node.IsStandalone
            ? node.Key()
            : new TreeRowKey(node.Key(), unit.UnitId);
    }
}
