/*
 * Represents a collapsed folder row in the location tree that groups device rows under a parent
 * row. Its text, image, signals, devices and places to place or unplace are recomputed from
 * Children on every read, so they follow child changes without stored state. A folder is not
 * itself placed and carries no single signal, so its own placement and signal members return null
 * or empty, and BuildingForLevel is null as well. Context menus are delegated to the shared
 * CommandMenu.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ASU.ProjectEditor.Roles;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;
using Prisarix.ObjectLib.Spatial;
using Prisarix.ObjectLib.Spatial.Db;

namespace Prisarix.ASU.ProjectEditor.Location;

/// <summary>
/// Строка папки прибора в локационном дереве: надпись с числом объектов, сигналы,
/// устройства и размещение собираются с дочерних строк.
/// </summary>
public sealed class LocationFolderTreeItem :
    ItemComposite,
    ISignalRow,
    IProjectRow,
    IPlacedRow
{
    /// <summary>
    /// Only the bare title is stored. Text formats it with the localized two-argument pattern,
    /// passing the title as argument 0 and the current child count as argument 1.
    /// </summary>
    private readonly string _title;
    /// <summary>
    /// Builds the context menu items both for this row alone and for a multi-row selection.
    /// </summary>
    private readonly CommandMenu _menu;

    /// <summary>
    /// Both folder and menu must be non-null.
    /// </summary>
    internal LocationFolderTreeItem(LocationFolder folder, TreeRowKey parentKey, CommandMenu menu)
    {
        Guard.ThrowIf.Argument.IsNull(folder);
        Guard.ThrowIf.Argument.IsNull(menu);
        _title = folder.Title;
        // The key is the parent's key with folder.Key as its Detail. For example, sensor folders
        // of the same kind under two different levels get different keys because their parent
        // parts differ.
        Key = LocationRowKeys.Of(parentKey, folder);
        // The parent key is kept exactly as passed, so the row can be matched back to the row it
        // was built under.
        ParentKey = parentKey;
        _menu = menu;
    }

    /// <inheritdoc />
    public override string Text =>
        string.Format(
            AsuProjectEditorLocalizationDictionary._0__1_.GetLocalizedString(),
            _title,
            Children.Count);

    /// <inheritdoc />
    public override IEnumerable<Enum> Images =>
        Children.FirstOrDefault()?.Images ?? Enumerable.Empty<Enum>();

    /// <inheritdoc />
    public TreeRowKey Key { get; }

    /// <inheritdoc />
    public TreeRowKey? ParentKey { get; }

    /// <summary>
    /// Папка прибора по умолчанию свёрнута.
    /// </summary>
    public bool ExpandedByDefault => false;

    /// <inheritdoc />
    public ImmutableArray<DeviceConnection> Signals =>
        Children.OfType<ISignalRow>().SelectMany(child => child.Signals).ToImmutableArray();

    /// <inheritdoc />
    public ImmutableArray<Roles.NodeDevice> Devices =>
        Children.OfType<Roles.ISignalRow>().SelectMany(child => child.Devices).ToImmutableArray();

    /// <inheritdoc />
    public ImmutableArray<Prisarix.ObjectLib.Spatial.SpatialKey> ToPlace =>
        Children.OfType<IPlacedRow>().SelectMany(child => child.ToPlace).ToImmutableArray();

    /// <inheritdoc />
    public ImmutableArray<Prisarix.ObjectLib.Spatial.SpatialKey> ToUnplace =>
        Children.OfType<IPlacedRow>().SelectMany(child => child.ToUnplace).ToImmutableArray();

    /// <summary>
    /// Свойства папки — количество объектов в ней.
    /// </summary>
    public object CreateProperties() => new LocationFolderProperties(Children.Count);

    /// <inheritdoc />
    public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly) =>
        _menu.Of(this, isReadOnly);

    /// <inheritdoc />
    public override IEnumerable<ContextMenuCommandItem> GetMenuItems(
        bool isReadOnly, List<IItem> selectedObjects)
    {
        // For a selection, the menu is built from the whole selected set rather than from this
        // row, and a null list is rejected before it is copied into an immutable array.
        Guard.ThrowIf.Argument.IsNull(selectedObjects);
        return _menu.Of(selectedObjects.ToImmutableArray(), isReadOnly);
    }

    /// <inheritdoc/>
    SpatialKey? IPlacedRow.Placeable => null;

    /// <inheritdoc/>
    SpatialKey? IPlacedRow.PlanObject => ((IPlacedRow)this).Placeable;

    /// <inheritdoc/>
    DbSpatialLevel? IPlacedRow.Level => null;

    /// <inheritdoc/>
    int? IPlacedRow.SignType => null;

    /// <inheritdoc/>
    RowRef? IPlacedRow.BuildingForLevel => ((IPlacedRow)this).Level is { } level ? RowRef.BuildingOf(level) : null;

    /// <inheritdoc/>
    ImmutableArray<DeviceConnection> ISignalRow.SignalsToMove => ImmutableArray<DeviceConnection>.Empty;

    /// <inheritdoc/>
    DeviceConnection? ISignalRow.Signal => null;
}
