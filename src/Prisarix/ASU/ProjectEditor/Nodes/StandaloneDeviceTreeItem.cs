/*
 * Shows a node instance as a leaf tree row for a device that can sit on a plan. Identity, parent,
 * branch, devices and signals are read from the node on each access, as for node rows. Placement
 * is derived by combining the node's own unit into a spatial key and resolving it against the
 * model. Deletion, context menus and property editing go to the model, the command menu and
 * StandaloneDeviceProperties.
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
using Prisarix.ASU.ProjectEditor.Location;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.ASU.Db.Rows;
using Prisarix.ObjectLib.Spatial;
using Prisarix.ObjectLib.Spatial.Db;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;

namespace Prisarix.ASU.ProjectEditor.Nodes;

/// <summary>
/// Placeable and Level are recomputed on every read. ToUnplace holds the plan key only when the
/// device has both a plan key and a level. ToPlace is always empty. BuildingForLevel is null
/// without a level.
/// </summary>
public sealed class StandaloneDeviceTreeItem : Item, IPlacedRow, IProjectRow, IKeyedRow<TreeRowKey>, ISignalRow, IBranchRow, IDeletableRow
{
    /// <summary>
    /// _dialogs are the cable dialogs from the services bundle; they are handed on to the property
    /// object.
    /// </summary>
    private readonly AsuProjectModel _model;
    private readonly ICableDialogs _dialogs;
    private readonly CommandMenu _menu;

    /// <summary>
    /// Rejects null arguments and then copies the node and three services out of the bundle.
    /// </summary>
    public StandaloneDeviceTreeItem(DbAsuNodeInstance node, NodeRowServices services)
    {
        Guard.ThrowIf.Argument.IsNull(node, nameof(node));
        Guard.ThrowIf.Argument.IsNull(services, nameof(services));

        (Node, _model, _dialogs, _menu) = (
            node,
            services.Rows.Model,
            services.CableDialogs,
            services.Rows.Menu);
    }

    public DbAsuNodeInstance Node { get;}
    
    /// <inheritdoc />
    public override string Text => Node.DisplayText();

    public override IEnumerable<Enum> Images => Node.Images();
    
    public TreeRowKey Key => Node.Key();
    
    /// <summary>
    /// Null when the node has no element; otherwise the element's key.
    /// </summary>
    public TreeRowKey? ParentKey => Node.Element?.Key();

    public Branch? Branch => Branch.Of(Node);

    /// <summary>
    /// The single node is wrapped in a one-element array, so the device list covers only this row.
    /// </summary>
    public ImmutableArray<NodeDevice> Devices => NodeDevices.Of([Node]);
    
    public ImmutableArray<DeviceConnection> Signals => NodeConnections.Connections(Node);
    
    /// <summary>
    /// Место прибора на плане.
    /// </summary>
    public SpatialKey? Placeable => PlacedRows.PlaceableOf(_model,
        AsuSpatialKeys.Of(Node, (DbAsuNodeTemplateUnit)Node.OwnUnit));

    /// <summary>
    /// Этаж на объекте, к которому привязан прибор.
    /// </summary>
    public DbSpatialLevel? Level => PlacedRows.LevelOf(_model, Placeable);
    
    public bool CanDelete => true;

    public bool CanDeleteWithOthers => true;

    public string DeleteQuestion => string.Format(AsuProjectEditorLocalizationDictionary.УдалитьОбъект.GetLocalizedString(), Text);

    /// <summary>
    /// A new property object on each call; unlike node rows, no choice depends on the node.
    /// </summary>
    public object CreateProperties() => new StandaloneDeviceProperties(_model, Node, _dialogs);

    /// <summary>
    /// Passes on the model's result of removing the node.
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
    SpatialKey? IPlacedRow.PlanObject => ((IPlacedRow)this).Placeable;

    /// <inheritdoc/>
    int? IPlacedRow.SignType => null;

    /// <inheritdoc/>
    ImmutableArray<SpatialKey> IPlacedRow.ToPlace => [];

    /// <inheritdoc/>
    ImmutableArray<SpatialKey> IPlacedRow.ToUnplace => ((IPlacedRow)this).Placeable is { } key && ((IPlacedRow)this).Level is not null
        ? [key]
        : [];

    /// <inheritdoc/>
    RowRef? IPlacedRow.BuildingForLevel => ((IPlacedRow)this).Level is { } level ? RowRef.BuildingOf(level) : null;

    /// <inheritdoc/>
    ImmutableArray<DeviceConnection> ISignalRow.SignalsToMove => ImmutableArray<DeviceConnection>.Empty;

    /// <inheritdoc/>
    DeviceConnection? ISignalRow.Signal => null;

    /// <inheritdoc/>
    bool IDeletableRow.DeletesContent => false;
}
