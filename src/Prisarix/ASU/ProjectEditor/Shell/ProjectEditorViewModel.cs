/*
 * Keeps the state of a project editor window over one project model. It builds a systems tree and
 * a cabinets tree, filtered to the shown project part. From the selected tree rows it derives the
 * device and signal tables, the properties object, the header path and the arrangement view. A
 * model change, a part switch or a host request rebuilds the trees and then restores the selection
 * by `TreeRowKey`, because rows are looked up again in the new trees. `RefreshSelection` then
 * recomputes everything that hangs off the selection and raises `PropertyChanged`. `BuildTrees`
 * must run before `RefreshSelection`, since it replaces the row factories and `_partId` that the
 * refresh depends on.
 */
namespace Prisarix.ASU.ProjectEditor.Shell;

using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;

using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Arrangements;
using Prisarix.ASU.Core.ProjectModel.Cabinets;
using Prisarix.ASU.Core.ProjectModel.Store;
using Prisarix.ASU.ProjectEditor.Arrangement;
using Prisarix.ASU.ProjectEditor.Cabinets;
using Prisarix.ASU.ProjectEditor.Checks;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ASU.ProjectEditor.Nodes;
using Prisarix.ASU.ProjectEditor.Rows;
using Prisarix.ASU.ProjectEditor.Signals;
using Prisarix.ASU.ProjectEditor.Systems;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.ASU.Db.Rows;
using Prisarix.ObjectLib.ASU.Db.Signals;
using Prisarix.Platform.Localization;
using Prisarix.Platform.UI.Commands;
using Prisarix.Scaffolding;
using Prisarix.Studio.Tree;

/// <summary>
/// Состояние окна редактора проекта: дерево систем, дерево шкафов, выделенные строки
/// с их таблицами устройств и сигналов, общий вид и проверки.
/// </summary>
public sealed class ProjectEditorViewModel : Disposable, INotifyPropertyChanged, IArrangementHost, IEditorSelection
{
    private readonly AsuProjectModel _model;
    private readonly ProjectTreeContext _treeContext;

    /// <summary>
    /// Placeholder factories used until `BuildTrees` replaces them; the constructor's call to
    /// `Rebuild` does that before any table is built.
    /// </summary>
    private SignalRowFactory _signalRowFactory = SignalRowFactory.None;
    private bool _checksShown;
    private bool _arrangementShown;
    private NodeDeviceRowFactory _deviceRowFactory = NodeDeviceRowFactory.None;
    /// <summary>
    /// Null means the whole project is shown; otherwise it is the `DbId` of the shown system
    /// element. `BuildTrees` overwrites it with the id of the current part.
    /// </summary>
    private int? _partId;
    /// <summary>
    /// Filled from the cabinet tree rows on every `BuildTrees` and handed out through
    /// `IEditorSelection.Targets`.
    /// </summary>
    private ImmutableArray<ConnectTarget> _allTargets = ImmutableArray<ConnectTarget>.Empty;

    public ProjectEditorViewModel(
        AsuProjectModel model,
        IProjectEditorDialogs dialogs,
        IMenuCommandRunner menuCommands,
        IProjectDocuments documents,
        IProjectCheckSettings checkSettings)
    {
        ArgumentNullException.ThrowIfNull(model);
        ArgumentNullException.ThrowIfNull(dialogs);
        ArgumentNullException.ThrowIfNull(menuCommands);
        ArgumentNullException.ThrowIfNull(documents);
        ArgumentNullException.ThrowIfNull(checkSettings);

        _model = model;
        // `Commands` is created before `_treeContext` because the context takes it. Both are
        // created before `Rebuild`, which builds rows from the context and ends with
        // `Commands.Refresh`.
        Commands = new ProjectEditorCommands(model, dialogs, menuCommands, documents, this);
        _treeContext = new ProjectTreeContext(model, dialogs, Commands);
        Checks = new CheckPane(checkSettings, dialogs, documents);
        Arrangement = new ArrangementPane(model.Arrangements, dialogs, this);

        // Goes through `GoTo`, so selecting a row hidden by the current part first switches to
        // that row's system.
        SelectRowCommand = new RelayCommand(
            parameter => { if (parameter is IItem item) GoTo(item); },
            parameter => parameter is IItem);
        ShowPartCommand = new RelayCommand(
            parameter => { if (parameter is ProjectPart part) ShowPart(part.Element); },
            parameter => parameter is ProjectPart);

        // Unsubscribed in `FreeManagedResources`. `Rebuild` runs afterwards so that `Parts`,
        // `Roots` and `CabinetRoots` are filled before anything reads `Part`.
        _model.Changed += OnModelChanged;
        Rebuild();
    }

    /// <summary>Извещение, что свойство изменилось; подписчик узнаёт об этом от ViewModel.</summary>
    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>Команды редактирования проекта.</summary>
    public ProjectEditorCommands Commands { get; }

    /// <summary>
    /// Перейти к строке дерева. Строка из не показанной системы показывается вместе со своей системой.
    /// </summary>
    public ICommand SelectRowCommand { get; }

    /// <summary>Показать выбранную часть проекта.</summary>
    public ICommand ShowPartCommand { get; }

    /// <summary>Проверки проекта.</summary>
    public CheckPane Checks { get; }

    /// <summary>Показать проверки.</summary>
    public bool ChecksShown
    {
        get => _checksShown;
        set
        {
            if (_checksShown == value)
            {
                return;
            }

            _checksShown = value;
            Raise(nameof(ChecksShown));
        }
    }

    /// <summary>Общий вид.</summary>
    public ArrangementPane Arrangement { get; }

    /// <summary>Показать общий вид.</summary>
    public bool ArrangementShown
    {
        get => _arrangementShown;
        set
        {
            if (_arrangementShown == value)
            {
                return;
            }

            // The arrangement is shown before the properties are recomputed, because
            // `PropertiesOfSelection` prefers the arrangement's part properties while it is shown.
            // Hiding it only drops those properties.
            _arrangementShown = value;
            if (value)
            {
                ShowArrangement();
            }

            SelectedProperties = PropertiesOfSelection();
            Raise(nameof(ArrangementShown), nameof(SelectedProperties));
        }
    }

    /// <summary>Части проекта, которые можно показать.</summary>
    public ImmutableArray<ProjectPart> Parts { get; private set; }

    /// <summary>Показанная часть проекта.</summary>
    public ProjectPart Part => Parts.First(part => part.IsCurrent);

    /// <summary>Дерево систем.</summary>
    public ImmutableArray<IItem> Roots { get; private set; }

    /// <summary>Дерево шкафов.</summary>
    public ImmutableArray<IItem> CabinetRoots { get; private set; }

    /// <summary>Выделенные строки.</summary>
    public ImmutableArray<IItem> SelectedItems { get; private set; } = ImmutableArray<IItem>.Empty;

    /// <summary>Выбранная строка. Несколько выделенных строк выбранной не имеют.</summary>
    public IItem? SelectedItem => SelectedItems.Length == 1 ? SelectedItems[0] : null;

    /// <summary>Настройки выбранной строки, выбранного сигнала или выбранной части общего вида.</summary>
    public object? SelectedProperties { get; private set; }

    /// <summary>Строка, выбранная в таблице сигналов.</summary>
    public SignalRow? SelectedSignalRow { get; private set; }

    /// <summary>Таблица устройств и таблица сигналов выделенных строк.</summary>
    public GridRows<NodeDeviceRow> DeviceRows { get; private set; } = new(new List<NodeDeviceRow>());

    public GridRows<SignalRow> SignalRows { get; private set; } = new(new List<SignalRow>());

    /// <summary>Строка-подсказка под пустой таблицей устройств.</summary>
    public string DevicesPlaceholder => DeviceRows.Count > 0
        ? string.Empty
        : EmptyTableText(SelectedRow is not null && SelectedRow.CanHoldNodes()
            ? AsuProjectEditorLocalizationDictionary.ВыберитеПодсистему
            : AsuProjectEditorLocalizationDictionary.СтрокаНеСодержитУстройства);

    public string SignalsPlaceholder => SignalRows.Count > 0
        ? string.Empty
        : EmptyTableText(AsuProjectEditorLocalizationDictionary.НетСигналов);

    public string SystemsPlaceholder => Roots.IsEmpty
        ? LocalizationManagerExtension.GetLocalizedString(AsuProjectEditorLocalizationDictionary.НетСистем)
        : string.Empty;

    public string ChannelCounter { get; private set; } = string.Empty;

    /// <summary>Путь выделенного для заголовка.</summary>
    public SelectionPath SelectionPath { get; private set; } = SelectionPath.None;

    /// <summary>Выделить строку.</summary>
    public void Select(IItem? item) =>
        Select(item is null ? ImmutableArray<IItem>.Empty : ImmutableArray.Create(item));

    /// <summary>Выделить несколько строк дерева — в порядке самих строк.</summary>
    public void Select(ImmutableArray<IItem> items)
    {
        // Rows are sorted by their index among their siblings. `OrderBy` is stable, so rows under
        // different parents with equal indexes keep their given order. An unchanged selection
        // returns early and skips the refresh.
        var ordered = items.OrderBy(PlaceAmongSiblings).ToImmutableArray();
        if (ordered.SequenceEqual(SelectedItems))
        {
            return;
        }

        SelectedItems = ordered;
        Raise(nameof(SelectedItems), nameof(SelectedItem));
        // Passing null drops any selected signal row, because the signal table is rebuilt for the
        // new selection.
        RefreshSelection(null);
    }

    public void SelectSignal(SignalRow? row)
    {
        // Compared by reference, so an equal but different row object still counts as a new
        // selection.
        if (ReferenceEquals(row, SelectedSignalRow))
        {
            return;
        }

        SelectedSignalRow = row;
        SelectedProperties = PropertiesOfSelection();
        Raise(nameof(SelectedSignalRow), nameof(SelectedProperties));
    }

    public void GoToFault(FaultRow? row)
    {
        // The check pane is told about the row even when it is null or has no place.
        Checks.Pick(row);

        var place = row?.Fault.Place;
        if (place is null)
        {
            return;
        }

        if (FindRow(place.Value) is { } item)
        {
            Select(item);
            return;
        }

        // Строка не видна при показе одной системы — показывается весь проект.
        if (_partId.HasValue)
        {
            // The fault's place is put first and the current selection after it.
            // `PickAfterRebuild` selects the first key found, so the fault row wins and the old
            // selection is only a fallback. When the whole project is already shown and the row is
            // not found, nothing is selected.
            ShowPartSelecting(null, SelectedRows.Select(selected => selected.Key).Prepend(place.Value).ToImmutableArray());
        }
    }

    public void ShowPart(DbAsuSystemElement? element)
    {
        // A null element means the whole project, so it matches a null `_partId`.
        if (element?.DbId == _partId)
        {
            return;
        }

        // Keys are tried in order: the selected rows, then the ancestors of the first one from
        // nearest upwards, then the new part's element. If the selected row falls outside the new
        // part, its nearest visible ancestor is selected instead. With no selection the key list
        // stays empty and nothing is selected.
        var keys = ImmutableArray.CreateBuilder<TreeRowKey>();
        var current = SelectedRows.FirstOrDefault();
        if (current is not null)
        {
            keys.AddRange(SelectedRows.Select(row => row.Key));
            keys.AddRange(RowsAbove(current));

            if (element is not null)
            {
                keys.Add(element.Key());
            }
        }

        ShowPartSelecting(element?.DbId, keys.ToImmutable());
    }

    /// <summary>После правки выделение восстанавливается по ключу выбранной строки.</summary>
    public void RefreshAfterEdit() => RebuildSelecting(SelectedRow?.Key);

    /// <summary>Строка принадлежит дереву шкафов.</summary>
    public bool InCabinetsTree(IItem row)
    {
        ArgumentNullException.ThrowIfNull(row);
        return CabinetRoots.Contains(RootOf(row));
    }

    ImmutableArray<ConnectTarget> IEditorSelection.Targets => _allTargets;

    ImmutableArray<TreeRowKey> IEditorSelection.RowsAbove(IProjectTreeItem row)
    {
        ArgumentNullException.ThrowIfNull(row);
        return RowsAbove(row);
    }

    void IEditorSelection.Rebuild(ImmutableArray<TreeRowKey> keys) => RebuildSelecting(keys);

    void IEditorSelection.ShowInProject(TreeRowKey key)
    {
        _partId = null;
        // Clearing `_partId` makes the rebuild show the whole project, so the key can be found
        // wherever it lies.
        RebuildSelecting(key);
    }

    void IArrangementHost.Pick(ArrangedKey? device)
    {
        var cabinet = Arrangement.Arrangement?.Cabinet;
        var cabinetRow = cabinet is null ? null : FindRow(cabinet.Key());
        // The arranged device is searched only in the cabinets tree. When it is absent or not
        // given, the row of the cabinet shown in the arrangement is used.
        var item = (device is { } key ? FindArranged(CabinetRoots, key) : null) ?? cabinetRow;
        if (item is null)
        {
            return;
        }

        // `Select` would return early for the same single row. The tables are refreshed here
        // instead, and the selected signal row is kept by its key.
        if (ReferenceEquals(SelectedItem, item))
        {
            RefreshSelection(SelectedSignalRow?.Key);
            return;
        }

        Select(item);
    }

    /// <summary>
    /// Only the first key that resolves is selected again, so a multi-row selection narrows to one
    /// row.
    /// </summary>
    void IArrangementHost.Rebuild() => RebuildSelecting(SelectedRows.Select(row => row.Key).ToImmutableArray());

    bool IArrangementHost.Attempt(Func<bool> write)
    {
        ArgumentNullException.ThrowIfNull(write);
        return _model.Attempt(write);
    }

    protected override void FreeManagedResources() => _model.Changed -= OnModelChanged;

    private IProjectTreeItem? SelectedRow => SelectedItem as IProjectTreeItem;

    private ImmutableArray<IProjectTreeItem> SelectedRows => SelectedItems.OfType<IProjectTreeItem>().ToImmutableArray();

    /// <summary>
    /// Any model change rebuilds both trees and the checks, then reselects as in
    /// `IArrangementHost.Rebuild`.
    /// </summary>
    private void OnModelChanged(object? sender, EventArgs e) =>
        RebuildSelecting(SelectedRows.Select(row => row.Key).ToImmutableArray());

    private void RebuildSelecting(TreeRowKey? key) =>
        RebuildSelecting(key is { } found ? ImmutableArray.Create(found) : ImmutableArray<TreeRowKey>.Empty);

    private void RebuildSelecting(ImmutableArray<TreeRowKey> keys)
    {
        // The signal key is taken before the rebuild because `RefreshSelection` replaces
        // `SelectedSignalRow` with a row from the new table.
        var signalKey = SelectedSignalRow?.Key;
        Rebuild();
        PickAfterRebuild(keys, signalKey);
    }

    /// <summary>
    /// Unlike `Rebuild`, this rebuilds only the trees for the new part and leaves the checks pane
    /// untouched.
    /// </summary>
    private void ShowPartSelecting(int? partId, ImmutableArray<TreeRowKey> keys)
    {
        var signalKey = SelectedSignalRow?.Key;
        _partId = partId;
        BuildTrees(_model.Cabinets.Layout());
        PickAfterRebuild(keys, signalKey);
    }

    private void PickAfterRebuild(ImmutableArray<TreeRowKey> keys, TreeRowKey? signalKey)
    {
        // Keys that are no longer in either tree are skipped, and the selection ends with at most
        // one row.
        var selected = keys.Select(FindRow).OfType<IItem>().FirstOrDefault();
        SelectedItems = selected is null ? ImmutableArray<IItem>.Empty : ImmutableArray.Create(selected);
        Raise(nameof(Parts), nameof(Part), nameof(Roots), nameof(CabinetRoots), nameof(SelectedItems), nameof(SelectedItem), nameof(SystemsPlaceholder));
        RefreshSelection(signalKey);
    }

    private void GoTo(IItem row)
    {
        // A project row whose key is not in the current trees but has a container is shown by
        // switching to that container's part and selecting it there. Any other row is selected as
        // it is.
        if (row is IProjectTreeItem item
            && item.Container is { } container
            && FindRow(item.Key) is null)
        {
            ShowPartSelecting(container.DbId, ImmutableArray.Create(item.Key));
            return;
        }

        Select(row);
    }

    /// <summary>
    /// The systems tree is searched before the cabinets tree, so a key present in both resolves to
    /// the systems row.
    /// </summary>
    private IItem? FindRow(TreeRowKey key) => Roots.Find(key) ?? CabinetRoots.Find(key);

    /// <summary>
    /// Строки над строкой в дереве, от ближней — родительский узел и выше, до корня.
    /// </summary>
    private ImmutableArray<TreeRowKey> RowsAbove(IProjectTreeItem row)
    {
        var above = ImmutableArray.CreateBuilder<TreeRowKey>();
        var walked = row;

        // The walk stops at the first parent that is not in the current trees, so systems above
        // the shown part are not included.
        while (walked.ParentKey is { } key && FindRow(key) is IProjectTreeItem parent)
        {
            above.Add(key);
            walked = parent;
        }

        return above.ToImmutable();
    }

    /// <summary>Таблицы устройств и сигналов выделенных строк.</summary>
    private void RefreshSelection(TreeRowKey? signalKey)
    {
        var rows = SelectedRows;

        // Signals and devices of all selected rows are joined in selection order into one signal
        // table and one device table.
        var connections = rows.SelectMany(row => row.Signals).ToImmutableArray();
        var devices = rows.SelectMany(row => row.Devices).ToImmutableArray();

        var signals = _signalRowFactory.RowsOf(connections);

        DeviceRows = new GridRows<NodeDeviceRow>(_deviceRowFactory.RowsOf(devices));
        SignalRows = new GridRows<SignalRow>(signals);
        ChannelCounter = SignalRegistry.CounterOf(connections);
        // The previous signal row is found again by key in the new table, or becomes null if it is
        // gone.
        SelectedSignalRow = signalKey is null
            ? null
            : signals.FirstOrDefault(signal => signal.Key == signalKey);
        if (ArrangementShown)
        {
            ShowArrangement();
        }
        // Computed after `SelectedSignalRow` and the arrangement are updated, because
        // `PropertiesOfSelection` reads both.
        SelectedProperties = PropertiesOfSelection();

        SelectionPath = SelectionPath.Of(SelectedItems, _model.FullNumber, ElementsAbovePart());
        Raise(
            nameof(DeviceRows),
            nameof(SignalRows),
            nameof(ChannelCounter),
            nameof(SelectedSignalRow),
            nameof(SelectedProperties),
            nameof(SelectionPath),
            nameof(DevicesPlaceholder),
            nameof(SignalsPlaceholder));
        // Called last so the commands see the finished selection state.
        Commands.Refresh();
    }

    /// <summary>
    /// With nothing selected, every empty table asks the user to pick a row. Otherwise it shows the
    /// given reason.
    /// </summary>
    private string EmptyTableText(AsuProjectEditorLocalizationDictionary rowHoldsNothing) =>
        LocalizationManagerExtension.GetLocalizedString(
            SelectedItems.IsEmpty ? AsuProjectEditorLocalizationDictionary.ВыберитеСтроку : rowHoldsNothing);

    /// <summary>
    /// Priority: the arrangement's selected part while the arrangement is shown, then the selected
    /// signal row, then new properties created from the single selected row.
    /// </summary>
    private object? PropertiesOfSelection() =>
        (ArrangementShown ? Arrangement.SelectedPartProperties : null)
            ?? SelectedSignalRow?.Properties
            ?? SelectedRow?.CreateProperties();

    /// <summary>Показать в общем виде шкаф и размещённое устройство выбранной строки.</summary>
    private void ShowArrangement() => Arrangement.Show(
        CabinetInSight(),
        SelectedRow?.Arranged,
        SelectedRow is { Cabinet: not null });

    private DbAsuCabinet? CabinetInSight()
    {
        // Only the first selected row decides the cabinet, and only when its root lies in the
        // cabinets tree.
        var first = SelectedItems.FirstOrDefault();
        if (first is null)
        {
            return null;
        }

        var root = RootOf(first);
        return CabinetRoots.Contains(root) && root is IProjectTreeItem @in
            ? @in.Cabinet
            : null;
    }

    private void Raise(params string[] propertyNames)
    {
        foreach (var name in propertyNames)
        {
            // One event is raised for each name, in the given order.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }

    /// <summary>
    /// Системы над показанной частью проекта, от верхней, — когда выделенная строка лежит в дереве систем.
    /// </summary>
    private ImmutableArray<IItem> ElementsAbovePart()
    {
        // The path is empty when the whole project is shown, when nothing is selected, or when the
        // selection lies in the cabinets tree.
        if (Part.Element is not { } part
            || SelectedItems.FirstOrDefault() is not { } selected
            || !Roots.Contains(RootOf(selected)))
        {
            return ImmutableArray<IItem>.Empty;
        }

        var above = ImmutableArray.CreateBuilder<IItem>();
        // The walk starts at the part's parent. For part S3 under S2 under S1, it collects S2 and
        // then S1, and `Reverse` turns this into S1, S2. A new tree item is created for each
        // element on every call.
        var element = _model.ParentOf(part);
        while (element is not null)
        {
            above.Add(new SystemElementTreeItem(element, _treeContext));
            element = _model.ParentOf(element);
        }

        above.Reverse();
        return above.ToImmutable();
    }

    private void Rebuild()
    {
        // The layout is computed once and shared by the trees and the project checks.
        var layout = _model.Cabinets.Layout();
        BuildTrees(layout);
        Checks.Refresh(new CheckedProject(_model, layout));
    }

    /// <summary>Построить деревья систем и шкафов для показанной части проекта.</summary>
    private void BuildTrees(CabinetLayout layout)
    {
        // `_partId` is overwritten with the id of the part marked current, so later comparisons in
        // `ShowPart` and `GoToFault` use that value.
        Parts = ProjectPart.AllOf(_model, _partId);
        var element = Part.Element;
        _partId = element?.DbId;

        // The signal factory comes first because the device factory takes its controllers and the
        // cabinet rows take the factory itself.
        _signalRowFactory = new SignalRowFactory(SignalControllers.Of(layout), _model.SignalTexts.TextOf, _model.SignalTexts.SetText);
        _deviceRowFactory = new NodeDeviceRowFactory(
            _model.TableTitleOf,
            _signalRowFactory.Controllers);

        Roots = SystemTreeRows.Of(_treeContext, element, _deviceRowFactory);

        var cabinets = CabinetTreeRows.Of(layout, element, _treeContext, _signalRowFactory);
        CabinetRoots = cabinets.Roots;
        _allTargets = cabinets.Targets;
    }

    /// <summary>Место строки среди соседей — по нему упорядочиваются выделенные строки.</summary>
    private int PlaceAmongSiblings(IItem row) => row.Parent is { } parent
        ? ((IList<IItem>)parent.Children).IndexOf(row)
        : Math.Max(Roots.IndexOf(row), CabinetRoots.IndexOf(row));

    private static IItem RootOf(IItem row)
    {
        var root = row;
        while (root.Parent is { } parent)
        {
            root = parent;
        }

        return root;
    }

    /// <summary>
    /// A depth-first, parent-before-children search that returns the first row whose arranged key
    /// matches, or null.
    /// </summary>
    private static IItem? FindArranged(IEnumerable<IItem> rows, ArrangedKey key)
    {
        foreach (var row in rows)
        {
            if (row is IProjectTreeItem { Arranged: { } arranged } && arranged == key)
            {
                return row;
            }

            if (row is IItemComposite composite && FindArranged(composite.Children, key) is { } found)
            {
                return found;
            }
        }

        return null;
    }
}
