/*
 * Shows one spatial level as a row in the project tree. Its caption combines the level's name and
 * elevation with plan sheet names captured at construction, while signals and devices are gathered
 * afresh from child signal rows on each read. Deletion, properties and moves to another building
 * all act on the level through the shared project model, and context menus come from the shared
 * command menu. The row places nothing on a plan itself: its placeable key and sign type are null,
 * and its placement lists are empty.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ASU.ProjectEditor.Roles;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ObjectLib.ASU.Db.Rows;
using Prisarix.ObjectLib.Spatial.Db;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;
using Prisarix.ObjectLib.Spatial;

namespace Prisarix.ASU.ProjectEditor.Location;

/// <summary>
/// Уровень площадки в дереве проекта.
/// </summary>
public sealed class LevelTreeItem : ItemComposite, ILevelRow, IKeyedRow<TreeRowKey>, ISignalRow, IPlacedRow, ITerritoryMoveRow, IGroupDeletableRow
{
    private readonly AsuProjectModel _model;
    private readonly CommandMenu _menu;
    private readonly ImmutableArray<string> _sheets;

    public LevelTreeItem(DbSpatialLevel level, ImmutableArray<PlanSheet> sheets, TreeRowKey? parentKey, RowServices services)
    {
        Guard.ThrowIf.Argument.IsNull(level, nameof(level));
        Guard.ThrowIf.Argument.IsNull(services, nameof(services));
        Level = level;
        // Each PlanSheet is reduced to its Name once, in order, so Text keeps showing the names as
        // they were when the row was built; with exactly one sheet, that name becomes the plan
        // part of the caption.
        _sheets = sheets.Select(sheet => sheet.Name).ToImmutableArray();
        ParentKey = parentKey;
        // Model and menu are taken from services once; the model serves properties, deletion and
        // the territory move.
        _model = services.Model;
        _menu = services.Menu;
        // The move object is created once and bound to this level, so every TerritoryMove read
        // returns the same instance working against the same model.
        TerritoryMove = new LevelTerritoryMove(services.Model, level);
    }

    /// <summary>
    /// Уровень площадки.
    /// </summary>
    public DbSpatialLevel Level { get; }

    /// <inheritdoc/>
    public ITerritoryMove TerritoryMove { get; }

    /// <inheritdoc/>
    public override string Text => LevelText.WithPlans(Level, _sheets);

    /// <inheritdoc/>
    public override IEnumerable<Enum> Images => new List<Enum> { LocationImages.Level };

    /// <inheritdoc/>
    public TreeRowKey Key => LocationRowKeys.Of(Level);

    /// <inheritdoc/>
    public DbSpatialLevel LevelForRooms => Level;

    /// <inheritdoc/>
    public DbSpatialLevel LevelForPlans => Level;

    /// <inheritdoc/>
    public DbSpatialLevel LevelForTransitions => Level;

    /// <inheritdoc/>
    public DbSpatialLevel LevelToCopy => Level;

    /// <inheritdoc/>
    public TreeRowKey? ParentKey { get; }

    /// <inheritdoc/>
    public bool ExpandedByDefault => false;

    /// <inheritdoc/>
    public ImmutableArray<DeviceConnection> Signals => [.. Children.OfType<ISignalRow>().SelectMany(child => child.Signals)];

    /// <inheritdoc/>
    public ImmutableArray<NodeDevice> Devices => [.. Children.OfType<ISignalRow>().SelectMany(child => child.Devices)];

    /// <inheritdoc/>
    public bool CanDelete => true;

    /// <inheritdoc/>
    public bool CanDeleteWithOthers => true;

    /// <inheritdoc/>
    public string DeleteQuestion => string.Format(AsuProjectEditorLocalizationDictionary.УдалитьУровень.GetLocalizedString(), Level.Name);

    /// <inheritdoc/>
    public bool AsksWith(IDeletableRow other)
    {
        Guard.ThrowIf.Argument.IsNull(other, nameof(other));
        // Only other level rows are grouped into one combined question, and DeleteQuestionWith
        // depends on this because it casts every row to LevelTreeItem.
        return other is LevelTreeItem;
    }

    /// <inheritdoc/>
    public string DeleteQuestionWith(ImmutableArray<IDeletableRow> rows)
    {
        // Cast throws InvalidCastException if any row is not a LevelTreeItem; the names keep the
        // order of rows.
        var names = rows.Cast<LevelTreeItem>().Select(row => row.Level.Name).ToImmutableArray();
        return string.Format(AsuProjectEditorLocalizationDictionary.УдалитьУровни_0.GetLocalizedString(), NameList.Of(names));
    }

    /// <inheritdoc/>
    public object CreateProperties() => new LevelProperties(_model, Level);

    /// <inheritdoc/>
    public bool Delete() => _model.Spatial.Levels.Remove(Level);

    /// <inheritdoc/>
    public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
    {
        // For a single row, the shared menu builds the items from this row alone.
        return _menu.Of(this, isReadOnly);
    }

    /// <inheritdoc/>
    public override IEnumerable<ContextMenuCommandItem> GetMenuItems(bool isReadOnly, List<IItem> selectedObjects)
    {
        Guard.ThrowIf.Argument.IsNull(selectedObjects, nameof(selectedObjects));
        // For a multi-selection, the menu is built from the whole selected set, copied into an
        // immutable array, rather than from this row.
        return _menu.Of(selectedObjects.ToImmutableArray(), isReadOnly);
    }

    /// <inheritdoc/>
    SpatialKey? IPlacedRow.Placeable => null;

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
