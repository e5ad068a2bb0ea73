/*
 * Represents a project element in the location tree whose own row is never placed on a plan and
 * only gathers what its child rows report. Signals, devices and keys to place are collected from
 * the child rows on every read, so the row text always shows the current count of keys waiting for
 * placement; for example, three child keys give a count of 3. Because Placeable and Level are both
 * null, ToUnplace is always empty and BuildingForLevel is always null. Properties and context
 * menus come from the shared row services captured at construction.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ASU.ProjectEditor.Cabinets;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ASU.ProjectEditor.Roles;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ASU.ProjectEditor.Systems;
using Prisarix.Guard;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.ASU.Db.Rows;
using Prisarix.ObjectLib.Spatial;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;
using Prisarix.ObjectLib.Spatial.Db;

namespace Prisarix.ASU.ProjectEditor.Location;

/// <summary>Строка элемента проекта без помещения в дереве проекта</summary>
public sealed class UnplacedElementTreeItem : ItemComposite, ISignalRow, IPlacedRow
{
    /// <summary>
    /// Model used for the element title and for the properties object.
    /// </summary>
    private readonly AsuProjectModel _model;
    /// <summary>
    /// Used only when the properties object is created; it is handed on to SystemElementProperties.
    /// </summary>
    private readonly IEditorDialogs _dialogs;
    /// <summary>
    /// Shared menu builder that serves both the single-row and multi-selection menu requests.
    /// </summary>
    private readonly CommandMenu _menu;

    /// <summary>Создает строку элемента проекта</summary>
    /// <param name="element">Элемент проекта</param>
    /// <param name="parentKey">Ключ родительской строки</param>
    /// <param name="services">Общие службы строк дерева</param>
    public UnplacedElementTreeItem(DbAsuSystemElement element, TreeRowKey parentKey, RowServices services)
    {
        // Both arguments are checked before any field is set, so a failed check leaves no
        // half-built row.
        ThrowIf.Argument.IsNull(element);
        ThrowIf.Argument.IsNull(services);
        Element = element;
        ParentKey = parentKey;
        // The service members are read once here, so the row keeps these references for its
        // lifetime.
        _model = services.Model;
        _dialogs = services.Dialogs;
        _menu = services.Menu;
    }

    /// <summary>Элемент проекта</summary>
    public DbAsuSystemElement Element { get; }

    /// <inheritdoc />
    public override string Text => string.Format(AsuProjectEditorLocalizationDictionary._0__1_.GetLocalizedString(), CabinetNames.ElementTitle(_model, Element), ToPlace.Length);

    /// <inheritdoc />
    public override IEnumerable<Enum> Images => [SystemElementKindImages.Image(Element.Kind)];

    /// <inheritdoc />
    public TreeRowKey Key => LocationRowKeys.UnplacedOf(Element);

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
    public ImmutableArray<SpatialKey> ToPlace => Children
        .OfType<IPlacedRow>()
        .SelectMany(child => (IEnumerable<SpatialKey>)child.ToPlace)
        .ToImmutableArray();

    /// <inheritdoc />
    public object CreateProperties() => new SystemElementProperties(_model, Element, _dialogs);

    /// <inheritdoc />
    public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly) => _menu.Of(this, isReadOnly);

    /// <inheritdoc />
    public override IEnumerable<ContextMenuCommandItem> GetMenuItems(bool isReadOnly, List<IItem> selectedObjects)
    {
        // Checked first so that a null selection gives an argument error before the spread below
        // tries to enumerate it.
        ThrowIf.Argument.IsNull(selectedObjects);
        // The selection is copied into a new collection before it goes to the menu.
        return _menu.Of([.. selectedObjects], isReadOnly);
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
