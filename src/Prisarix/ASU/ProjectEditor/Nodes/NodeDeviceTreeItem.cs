/*
 * Shows one device of a node as a project tree item, with a label built by
 * NodeDeviceRowFactory.RowOf so it matches that device's row in the Devices table. Key and
 * ParentKey hang the item under its node, and Signals narrows the node's connections down to this
 * unit. Placement is derived from Placeable, which is looked up in the model, and Level, which is
 * derived from Placeable. Context menus are delegated to the CommandMenu taken from RowServices.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Nodes;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ASU.Core.ProjectModel.Tables;
using Prisarix.ASU.ProjectEditor.Location;
using Prisarix.ASU.ProjectEditor.Roles;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.ASU.Db.Rows;
using Prisarix.ObjectLib.Spatial;
using Prisarix.Studio.Tree;
using Prisarix.ObjectLib.Spatial.Db;

namespace Prisarix.ASU.ProjectEditor.Nodes;

/// <summary>Элемент дерева проекта: прибор блока.</summary>
/// <remarks>Текст строится из <see cref="NodeDeviceRowFactory.RowOf"/>, общего с таблицей «Приборы».</remarks>
public sealed class NodeDeviceTreeItem : Item, ISignalRow, IProjectRow, IKeyedRow<TreeRowKey>, IPlacedRow
{
    private readonly DbAsuNodeTemplateUnit _unit;
    /// <summary>
    /// Built once in the constructor, so Text and the property sheet show the values of that moment
    /// until a new item is created.
    /// </summary>
    private readonly NodeDeviceRow _row;
    private readonly AsuProjectModel _model;
    private readonly CommandMenu _menu;

    /// <summary>
    /// Guards run before any field is set, so a null argument throws before the row factory or the
    /// model is touched.
    /// </summary>
    public NodeDeviceTreeItem(
        DbAsuNodeInstance node,
        DbAsuNodeTemplateUnit unit,
        NodeDeviceRowFactory rows,
        RowServices services)
    {
        Guard.ThrowIf.Argument.IsNull(node);
        Guard.ThrowIf.Argument.IsNull(unit);
        Guard.ThrowIf.Argument.IsNull(rows);
        Guard.ThrowIf.Argument.IsNull(services);

        Node = node;
        _unit = unit;
        // The two-argument RowOf finds the node's connections itself, and that search is repeated
        // for every device item created.
        _row = rows.RowOf(node, unit);
        _model = services.Model;
        _menu = services.Menu;
    }

    /// <summary>Блок, которым прибор установлен.</summary>
    public DbAsuNodeInstance Node { get; }

    /// <summary>
    /// A position of "A1" and a device "Sensor" give "A1 Sensor"; a null or empty position gives
    /// just "Sensor".
    /// </summary>
    public override string Text =>
        string.IsNullOrEmpty(_row.Position) ? _row.Device : $"{_row.Position} {_row.Device}";

    /// <summary>
    /// A catalog device that is null or not an IItem yields no images rather than throwing.
    /// </summary>
    public override IEnumerable<Enum> Images => (_unit.CatalogDevice as IItem)?.Images ?? [];

    /// <summary>Ключ прибора в блоке.</summary>
    public TreeRowKey Key => NodeRowKeys.Of(Node, _unit);

    /// <summary>Ключ блока.</summary>
    public TreeRowKey? ParentKey => (TreeRowKey)Node.Key();

    /// <summary>Приборы блока.</summary>
    public ImmutableArray<NodeDevice> Devices => NodeDevices.Of([Node]);

    /// <summary>Шлейфы этого прибора.</summary>
    public ImmutableArray<DeviceConnection> Signals =>
        [.. NodeConnections.Connections(Node).Where(connection => connection.Unit == _unit)];

    /// <summary>
    /// Null when the model has no placeable key for this node and unit pair.
    /// </summary>
    public SpatialKey? Placeable => PlacedRows.PlaceableOf(_model, AsuSpatialKeys.Of(Node, _unit));

    /// <summary>
    /// Depends on Placeable, so the lookup is repeated on every read and is handed null when the
    /// device is not placed.
    /// </summary>
    public Prisarix.ObjectLib.Spatial.Db.DbSpatialLevel Level => PlacedRows.LevelOf(_model, Placeable);

    /// <summary>Свойства прибора.</summary>
    public object CreateProperties() =>
        new NodeDeviceProperties(_row, new NodeDevice(Node, _unit), _model.Nodes);

    /// <inheritdoc />
    public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly) =>
        _menu.Of(this, isReadOnly);

    /// <summary>
    /// With several items selected, the menu is built for the whole selection and not only for this
    /// item.
    /// </summary>
    public override IEnumerable<ContextMenuCommandItem> GetMenuItems(
        bool isReadOnly, List<IItem> selectedObjects)
    {
        Guard.ThrowIf.Argument.IsNull(selectedObjects);
        // A copy of the selection list is passed on, so later changes to the caller's list do not
        // reach the menu.
        return _menu.Of(selectedObjects.ToImmutableArray(), isReadOnly);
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
}
