/*
 * Tree row that collects the objects still waiting to be placed. Its signals, devices and
 * positions to place are not stored. Each access walks the current children that implement
 * ISignalRow or IPlacedRow and merges what they report. The row itself is not a placed object: its
 * explicit IPlacedRow members report no placeable, no level and nothing to unplace. Its title and
 * properties both show how many positions are still to place.
 */
namespace Prisarix.ASU.ProjectEditor.Location;

using Shell;
using Studio.Tree;
using Roles;
using Prisarix.ASU.Core.ProjectModel.Signals;
using System;
using System.Collections.Immutable;
using System.Collections.Generic;
using System.Linq;
using ObjectLib.Spatial;
using Prisarix.ObjectLib.ASU.Db.Rows;
using Prisarix.Common.Guard;
using Prisarix.Platform.Localization;
using Localization;
using Prisarix.ASU.ProjectEditor.Roles;
using Prisarix.ObjectLib.Spatial;
using Prisarix.ObjectLib.Spatial.Db;

/// <summary>
/// Строка дерева размещения со списком нерасставленных объектов
/// </summary>
public sealed class UnplacedTreeItem :
    ItemComposite,
    ISignalRow,
    IProjectRow,
    IKeyedRow<TreeRowKey>,
    IPlacedRow
{
    /// <summary>
    /// Context menu source injected at construction. GetMenuItems passes this row and the read-only
    /// flag to it.
    /// </summary>
    private readonly CommandMenu _menu;
    /// <inheritdoc cref="UnplacedTreeItem"/>
    public UnplacedTreeItem(CommandMenu menu)
    {
        // A null menu is rejected here, so GetMenuItems can always call _menu.
        Guard.ThrowIf.Argument.IsNull(menu, nameof(menu));
        _menu = menu;
    }
    /// <summary>
    /// Заголовок строки
    /// </summary>
    public override string Text
    {
        // Rebuilds the title on every read, because the count depends on the current children.
        get
        {
            // Counts positions still to place, not children. For example, two child rows reporting
            // 3 and 2 positions give n = 5, which is inserted into the placeholder of the
            // formatted string. With n = 0 the plain label without a number is used instead.
            var n = Count;
            return n is 0
                ? AsuProjectEditorLocalizationDictionary.НеРасставлено.GetLocalizedString()
                : string.Format(AsuProjectEditorLocalizationDictionary.НеРасставлено_0.GetLocalizedString(), n);
        }
    }
    /// <inheritdoc/>
    public override IEnumerable<Enum> Images => new List<Enum> { LocationImages.Unplaced };
    /// <summary>
    /// Ключ узла
    /// </summary>
    public TreeRowKey Key => LocationRowKeys.Unplaced;
    /// <summary>
    /// Ключ родительского узла
    /// </summary>
    public TreeRowKey? ParentKey => default;
    /// <inheritdoc/>
    public bool ExpandedByDefault => true;
    /// <summary>
    /// Соединения с сигналами устройств, размещенных на строке объекта
    /// </summary>
    public ImmutableArray<DeviceConnection> Signals =>
        Children.OfType<ISignalRow>()
        .SelectMany(child => child.Signals)
        .ToImmutableArray();
    /// <summary>
    /// Устройства, размещенные на строке объекта
    /// </summary>
    public ImmutableArray<NodeDevice> Devices =>
        Children.OfType<ISignalRow>()
        .SelectMany(child => child.Devices)
        .ToImmutableArray();
    /// <summary>
    /// Расположение устройств
    /// </summary>
    public ImmutableArray<SpatialKey> ToPlace =>
        Children.OfType<IPlacedRow>()
        .SelectMany(child => child.ToPlace)
        .ToImmutableArray();
    /// <summary>
    /// Создает модель свойств нерасставленного объекта
    /// </summary>
    public object CreateProperties() => new UnplacedProperties(Count);
    /// <inheritdoc/>
    public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly) =>
        _menu.Of(this, isReadOnly);

    /// <summary>
    /// Each read concatenates ToPlace from all IPlacedRow children and takes the length. So Text
    /// and CreateProperties each walk the whole subtree of child rows when they are called.
    /// </summary>
    private int Count => ToPlace.Length;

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
