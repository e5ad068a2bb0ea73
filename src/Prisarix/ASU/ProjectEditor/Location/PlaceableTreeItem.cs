/*
 * Builds a tree row for one placeable project object. Its text, images, key, devices and element
 * come from a PlaceableSource that the constructor reads once through PlaceableSource.Reader.
 * Whether the object counts as placed depends on the optional DbSpatialPlace. Without one, the row
 * offers the object for placing, reports no sign type or level, and opens WaitingPlaceProperties.
 * With one, it opens PlaceProperties and offers unplacing by level. Context menus are handed to
 * the shared CommandMenu, either for this row alone or for the whole selection.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Prisarix.ASU.ProjectEditor.Roles;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ASU.Core.ProjectModel.Spatial;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.ASU.Db.Rows;
using Prisarix.ObjectLib.Spatial;
using Prisarix.ObjectLib.Spatial.Db;
using Prisarix.ObjectLib.Spatial.Model;
using Prisarix.Studio.Tree;

namespace Prisarix.ASU.ProjectEditor.Location;

/// <summary>
/// Строка объекта на плане: показывает позиционный номер объекта и, если есть, имя записи
/// справочника, на основе которой объект размещён.
/// </summary>
public sealed class PlaceableTreeItem : Item, ISignalRow, IProjectRow, IKeyedRow<TreeRowKey>, IPlacedRow
{
    private readonly IAsuPlaceable _placeable;
    private readonly PlaceableSource _source;
    /// <summary>
    /// Null means the object is on no plan yet. ToPlace, SignType and CreateProperties check this
    /// field directly, and ToUnplace and BuildingForLevel depend on it through Level.
    /// </summary>
    private readonly DbSpatialPlace? _place;
    private readonly AsuProjectModel _model;
    private readonly CommandMenu _menu;
    private readonly IProjectPlans _plans;

    public PlaceableTreeItem(IAsuPlaceable placeable, DbSpatialPlace? place, TreeRowKey parentKey,
        LocationRowServices services)
    {
        Guard.ThrowIf.Argument.IsNull(placeable);
        Guard.ThrowIf.Argument.IsNull(services);

        _placeable = placeable;
        // The visitor runs only here, and its result is kept. Text, Images, Key, Devices and
        // Element therefore all read this stored source rather than visiting the object again.
        _source = placeable.Accept(PlaceableSource.Reader);
        _place = place;
        ParentKey = parentKey;
        _model = services.Rows.Model;
        _menu = services.Rows.Menu;
        _plans = services.Plans;
    }

    /// <inheritdoc/>
    public override string Text
    {
        get
        {
            var record = _source.Record;
            // Without a catalog record the text is the position label alone. With a record, the
            // label and the record's DbName are joined by a space, so "TE-1" and "Sensor" give
            // "TE-1 Sensor".
            return record is null ? _placeable.Label : $"{_placeable.Label} {record.DbName}";
        }
    }

    /// <inheritdoc/>
    public override IEnumerable<Enum> Images => _source.Images;

    /// <summary>
    /// Ключ строки относительно вкладки «На планах».
    /// </summary>
    public TreeRowKey Key => LocationRowKeys.OnPlans(_source.Key);

    /// <summary>
    /// Группа на плане, в которой строка лежит.
    /// </summary>
    public TreeRowKey? ParentKey { get; }

    /// <summary>
    /// Технологический элемент, в котором установлено оборудование, — поставляется вкладке для
    /// установления связи с оборудованием среза.
    /// </summary>
    public DbAsuSystemElement? Element => _source.Element;

    /// <inheritdoc/>
    public SpatialKey? Placeable => _placeable.Key;

    /// <inheritdoc/>
    public DbSpatialLevel? Level => _place?.Level;

    /// <inheritdoc/>
    public int? SignType => _place is null ? null : _placeable.SignType;

    /// <inheritdoc/>
    /// <remarks>
    /// Только неразмещённый объект можно разместить.
    /// </remarks>
    public ImmutableArray<SpatialKey> ToPlace =>
        _place is null ? ImmutableArray.Create(_placeable.Key) : ImmutableArray<SpatialKey>.Empty;

    /// <inheritdoc/>
    public ImmutableArray<DeviceConnection> Signals => _placeable.Connections;

    /// <inheritdoc/>
    public ImmutableArray<NodeDevice> Devices => _source.Devices;

    /// <inheritdoc/>
    public object? CreateProperties()
    {
        // An unplaced object has no place to edit, so it gets WaitingPlaceProperties, which is
        // built from its label only. A placed object gets the editable PlaceProperties, with
        // _plans acting as the sign chooser.
        return _place is null
            ? new WaitingPlaceProperties(_placeable.Label)
            : new PlaceProperties(_model.Spatial, _placeable, _place, _plans);
    }

    /// <inheritdoc/>
    public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
    {
        // Building the menu is left to the shared CommandMenu, which receives this row and the
        // read-only flag.
        return _menu.Of(this, isReadOnly);
    }

    /// <inheritdoc/>
    public override IEnumerable<ContextMenuCommandItem> GetMenuItems(bool isReadOnly, List<IItem> selectedObjects)
    {
        Guard.ThrowIf.Argument.IsNull(selectedObjects);
        // The selection list is copied into an immutable array, so the menu works on the rows as
        // they were when it was called.
        return _menu.Of(selectedObjects.ToImmutableArray(), isReadOnly);
    }

    /// <inheritdoc/>
    SpatialKey? IPlacedRow.PlanObject => ((IPlacedRow)this).Placeable;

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
