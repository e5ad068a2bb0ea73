/*
 * Represents one room as a row of the project tree and answers the row interfaces the editor
 * queries. Signals and devices are collected from child rows that are signal rows; the room row's
 * own Signal is null and its SignalsToMove is empty. Deletion goes to the model, and the property
 * grid goes to RoomProperties. Territory moves go to RoomTerritoryMove, and context menus go to
 * the shared CommandMenu. The explicitly implemented members give fixed null or empty answers.
 * Because Placeable is null, ToUnplace is always empty, while BuildingForLevel follows the room's
 * level.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ASU.ProjectEditor.Roles;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.Guard;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.ASU.Db.Rows;
using Prisarix.ObjectLib.Spatial;
using Prisarix.ObjectLib.Spatial.Db;
using Prisarix.ObjectLib.Spatial.Model;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;

namespace Prisarix.ASU.ProjectEditor.Location;

/// <summary>Строка помещения в дереве проекта</summary>
public sealed class RoomTreeItem : ItemComposite, ILevelRow, ISignalRow, IPlacedRow, ITerritoryMoveRow, IGroupDeletableRow, IKeyedRow<TreeRowKey>
{
    /// <summary>
    /// This is the project model shared by the property set, the territory move and deletion.
    /// </summary>
    private readonly Core.ProjectModel.AsuProjectModel _model;
    /// <summary>
    /// This is the shared menu builder that produces the context menus for this row and for
    /// multi-row selections.
    /// </summary>
    private readonly CommandMenu _menu;

    /// <summary>Создает строку помещения</summary>
    /// <param name="room">Помещение</param>
    /// <param name="parentKey">Ключ родительской строки</param>
    /// <param name="services">Общие службы строк дерева</param>
    public RoomTreeItem(DbSpatialRoom room, TreeRowKey parentKey, RowServices services)
    {
        ThrowIf.Argument.IsNull(room);
        ThrowIf.Argument.IsNull(services);
        Room = room;
        ParentKey = parentKey;
        _model = services.Model;
        _menu = services.Menu;
        // The move object is created once per row and stays bound to this room.
        TerritoryMove = new RoomTerritoryMove(services.Model, room);
    }

    /// <summary>Помещение</summary>
    public DbSpatialRoom Room { get; }

    /// <inheritdoc />
    public override string Text => RoomText.Of(Room);

    /// <inheritdoc />
    public ITerritoryMove TerritoryMove { get; }

    /// <inheritdoc />
    public override IEnumerable<Enum> Images => [LocationImages.Room];

    /// <inheritdoc />
    public TreeRowKey Key => LocationRowKeys.Of(Room);

    /// <inheritdoc />
    public TreeRowKey? ParentKey { get; }

    /// <inheritdoc />
    public bool ExpandedByDefault => false;

    /// <inheritdoc />
    public ImmutableArray<DeviceConnection> Signals => Children
        .OfType<ISignalRow>()
        .SelectMany(child => (IEnumerable<DeviceConnection>)child.Signals)
        .ToImmutableArray();

    /// <inheritdoc />
    public ImmutableArray<NodeDevice> Devices => Children
        .OfType<ISignalRow>()
        .SelectMany(child => (IEnumerable<NodeDevice>)child.Devices)
        .ToImmutableArray();

    /// <inheritdoc />
    public DbSpatialLevel? Level => Room.Level;

    /// <inheritdoc />
    public SpatialKey? PlanObject => SpatialRooms.KeyOf(Room);

    /// <inheritdoc />
    public DbSpatialLevel? LevelForRooms => Room.Level;

    /// <inheritdoc />
    public bool CanDelete => true;

    /// <inheritdoc />
    public bool CanDeleteWithOthers => true;

    /// <inheritdoc />
    public string DeleteQuestion => string.Format(AsuProjectEditorLocalizationDictionary.УдалитьПомещение_0.GetLocalizedString(), Room.Number);

    /// <inheritdoc />
    public bool AsksWith(IDeletableRow other)
    {
        ThrowIf.Argument.IsNull(other);
        // Only other room rows are asked about jointly in a group deletion. DeleteQuestionWith's
        // cast depends on this.
        return other is RoomTreeItem;
    }

    /// <inheritdoc />
    public string DeleteQuestionWith(ImmutableArray<IDeletableRow> rows)
    {
        // Every row must be a RoomTreeItem for the cast to succeed. The numbers are listed in the
        // order the rows are given.
        ImmutableArray<string> numbers = rows.Cast<RoomTreeItem>().Select(row => row.Room.Number).ToImmutableArray();
        return string.Format(AsuProjectEditorLocalizationDictionary.УдалитьПомещения_0.GetLocalizedString(), NameList.Of(numbers));
    }

    /// <inheritdoc />
    public object CreateProperties() => new RoomProperties(_model, Room);

    /// <inheritdoc />
    public bool Delete() => _model.Spatial.Rooms.Remove(Room);

    /// <inheritdoc />
    public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly) => _menu.Of(this, isReadOnly);

    /// <inheritdoc />
    public override IEnumerable<ContextMenuCommandItem> GetMenuItems(bool isReadOnly, List<IItem> selectedObjects)
    {
        ThrowIf.Argument.IsNull(selectedObjects);
        // The selection is copied to an array, and the menu is built for the whole selection, not
        // just this row.
        return _menu.Of([.. selectedObjects], isReadOnly);
    }

    /// <inheritdoc/>
    DbSpatialLevel? ILevelRow.LevelForPlans => null;

    /// <inheritdoc/>
    DbSpatialLevel? ILevelRow.LevelForTransitions => null;

    /// <inheritdoc/>
    DbSpatialLevel? ILevelRow.LevelToCopy => null;

    /// <inheritdoc/>
    SpatialKey? IPlacedRow.Placeable => null;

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
