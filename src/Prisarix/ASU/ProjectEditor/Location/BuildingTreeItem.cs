/*
 * Represents a building or other territory element as a node in the location tree. The constructor
 * takes the model, dialogs and menu from the row services, and the text, image and key are derived
 * from the element. Signals and devices are rebuilt on each read by flattening those of the
 * ISignalRow children. The explicit IPlacedRow members report nothing to place: Placeable and
 * Level are null, so ToUnplace always evaluates to an empty array.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ASU.Core.ProjectModel.Tables;
using Prisarix.ASU.ProjectEditor.Cabinets;
using Prisarix.ASU.ProjectEditor.Roles;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ASU.ProjectEditor.Systems;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.ASU.Db.Rows;
using Prisarix.ObjectLib.Spatial;
using Prisarix.Studio.Tree;
using Prisarix.ObjectLib.Spatial.Db;

namespace Prisarix.ASU.ProjectEditor.Location;

/// <summary>
/// Здание в дереве расположения: текст — заголовок элемента, свойства —
/// точка координат здания, сигналы и устройства — собранные с дочерних строк.
/// </summary>
public sealed class BuildingTreeItem : ItemComposite, IBuildingRow, IProjectRow, IKeyedRow<TreeRowKey>, ISignalRow, IPlacedRow
{
    readonly AsuProjectModel _model;
    readonly IEditorDialogs _dialogs;
    readonly CommandMenu _menu;

    public BuildingTreeItem(DbAsuSystemElement element, TreeRowKey? parentKey, RowServices services)
    {
        Guard.ThrowIf.Argument.IsNull(element, nameof(element));
        Guard.ThrowIf.Argument.IsNull(services, nameof(services));
        Element = element;
        ParentKey = parentKey;
        _model = services.Model;
        _dialogs = services.Dialogs;
        _menu = services.Menu;
    }

    public DbAsuSystemElement Element { get; }

    public override string Text => CabinetNames.ElementTitle(_model, Element);

    public override IEnumerable<Enum> Images => [SystemElementKindImages.Image(Element.Kind)];

    /// <summary>
    /// The key comes from the element alone, so two items built for the same element share a key.
    /// </summary>
    public TreeRowKey Key => LocationRowKeys.Of(Element);

    public TreeRowKey? ParentKey { get; }

    /// <summary>
    /// Taken from this row's own element, so the row names itself as the building for its levels.
    /// </summary>
    public RowRef? BuildingForLevel => AsuSpatialKeys.Building(Element);

    /// <summary>
    /// The territory is the element itself, not one found through the parent.
    /// </summary>
    public DbAsuSystemElement Territory => Element;

    public bool CanAddLevel => true;

    public bool CanImportRooms => true;

    /// <summary>Здание раскрыто по умолчанию.</summary>
    public bool ExpandedByDefault => true;

    /// <summary>Сигналы всех дочерних строк.</summary>
    public ImmutableArray<DeviceConnection> Signals =>
        Children.OfType<ISignalRow>().SelectMany(child => child.Signals).ToImmutableArray();

    /// <summary>
    /// Like Signals, this is recomputed on every read over children implementing ISignalRow; a
    /// building with no such children yields an empty array.
    /// </summary>
    public ImmutableArray<NodeDevice> Devices =>
        Children.OfType<ISignalRow>().SelectMany(child => child.Devices).ToImmutableArray();

    /// <summary>
    /// A building gets the origin editor only when the territories recognise the element as a
    /// building; any other element kind falls back to the plain system-element properties.
    /// </summary>
    public object CreateProperties() =>
        _model.Territories.IsBuilding(Element)
            ? new BuildingProperties(_model, Element, _dialogs)
            : new SystemElementProperties(_model, Element, _dialogs);

    /// <summary>
    /// The shared command menu builds the items for this row, with the read-only flag passed
    /// straight through.
    /// </summary>
    public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly) => _menu.Of(this, isReadOnly);

    /// <inheritdoc/>
    SpatialKey? IPlacedRow.Placeable => null;

    /// <inheritdoc/>
    SpatialKey? IPlacedRow.PlanObject => ((IPlacedRow)this).Placeable;

    /// <inheritdoc/>
    DbSpatialLevel? IPlacedRow.Level => null;

    /// <inheritdoc/>
    int? IPlacedRow.SignType => null;

    /// <inheritdoc/>
    ImmutableArray<SpatialKey> IPlacedRow.ToPlace => [];

    /// <inheritdoc/>
    ImmutableArray<SpatialKey> IPlacedRow.ToUnplace => ((IPlacedRow)this).Placeable is { } key && ((IPlacedRow)this).Level is not null
        ? [key]
        : [];

    /// <inheritdoc/>
    ImmutableArray<DeviceConnection> ISignalRow.SignalsToMove => ImmutableArray<DeviceConnection>.Empty;

    /// <inheritdoc/>
    DeviceConnection? ISignalRow.Signal => null;
}
