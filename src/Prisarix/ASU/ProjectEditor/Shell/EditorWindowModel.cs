/*
 * The model ties one editor product, its tree tabs and panels, the history and the delete commands
 * to one shared selection. Edits, project change events and outside runs go through Rebuild, which
 * rebuilds the product and feeds the result to the check pane. PickAfterRebuild then looks up the
 * kept keys in the new trees and selects the first one it finds. Every selection change goes
 * through RefreshSelection to all panels, the selection path, the property view and the stateful
 * bar items. The tab in sight follows the root tab of the selection, and each change raises
 * property notifications for binding.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Prisarix.ASU.Core.ProjectModel.Undo;
using Prisarix.ASU.ProjectEditor.Shell.Checks;
using Prisarix.ObjectLib.ASU.Db.Rows;
using Prisarix.Platform.UI.Commands;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Utils;

namespace Prisarix.ASU.ProjectEditor.Shell;

public sealed class EditorWindowModel : INotifyPropertyChanged, IEditorSelection
{
    private readonly ProjectHistory _history;
    /// <summary>
    /// Collected once in the constructor from every tab's command sets, then the product's sets,
    /// then the delete commands; each item is refreshed at the end of every RefreshSelection.
    /// </summary>
    private readonly ImmutableArray<IStatefulBarItem> _statefulBarItems;
    /// <summary>
    /// MoveToTabOf writes this field without raising anything, so its callers raise TabInSight and
    /// PanelInSight themselves.
    /// </summary>
    private IEditorTab _tabInSight;
    private bool _checksShown;

    public EditorWindowModel(ProjectHistory history, IEditorDialogs dialogs, Func<EditorWindowModel, IEditorProduct> productFor)
    {
        Guard.ThrowIf.Argument.IsNull(dialogs, nameof(dialogs));
        Guard.ThrowIf.Argument.IsNull(productFor, nameof(productFor));

        _history = history;
        HistoryCommands = new HistoryCommands(history, dialogs, this);
        DeleteCommands = new DeleteCommands(history, dialogs, this);
        // The product factory receives this model while Trees, Checks and the tab in sight are
        // still unset.
        Product = productFor(this);
        // At least one tab is required because the tab in sight starts at Tabs[0], PanelInSight
        // reads it, and PlaceAmongSiblings calls Max over the tabs.
        if (Product.Tabs.IsEmpty) throw new ArgumentException("The product shows no tree", nameof(productFor));
        Trees = Product.Tabs.Select(tab => new TreeTab(tab, this)).ToImmutableArray();
        Checks = new CheckPane(Product.Checks, dialogs);
        _tabInSight = Product.Tabs[0];
        _statefulBarItems = Product.Tabs.SelectMany(tab => tab.CommandSets)
                                        .Concat(Product.CommandSets)
                                        .Append(DeleteCommands)
                                        .SelectMany(set => set.Bar)
                                        .OfType<IStatefulBarItem>()
                                        .ToImmutableArray();
        // Enabled only for IItem arguments; running it goes through the private GoTo, which may
        // first bring a row missing from the trees into view.
        SelectRowCommand = new RelayCommand(row => { if (row is IItem item) GoTo(item); },
                                            row => row is IItem);

        foreach (var tab in Product.Tabs) tab.PropertyChanged += OnTabChanged;
        foreach (var panel in Product.Panels) panel.PropertyChanged += OnPanelChanged;
        Product.Changed += OnProjectChanged;
        // The first rebuild fills the check pane and then picks nothing, so the selection starts
        // empty before every tree is shown.
        Rebuild();
        foreach (var tree in Trees) tree.Show();
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    public IEditorProduct Product { get; }

    public ImmutableArray<TreeTab> Trees { get; }

    public HistoryCommands HistoryCommands { get; }

    public DeleteCommands DeleteCommands { get; }

    public ImmutableArray<IItem> SelectedItems { get; private set; } = ImmutableArray<IItem>.Empty;

    public ICommand SelectRowCommand { get; }

    public EditorGuide Guide { get; } = new();

    public IEditorTab TabInSight
    {
        get => _tabInSight;
        set
        {
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            // A reference check stops the same tab from raising notifications and reloading
            // properties again.
            if (ReferenceEquals(_tabInSight, value)) return;
            _tabInSight = value;
            Raise(nameof(TabInSight), nameof(PanelInSight));
            ShowProperties();
        }
    }

    public IEditorPanel PanelInSight => TabInSight.Panel;

    public CheckPane Checks { get; }

    public bool ChecksShown
    {
        get => _checksShown;
        set
        {
            if (_checksShown == value) return;
            _checksShown = value;
            Raise(nameof(ChecksShown));
        }
    }

    /// <summary>
    /// Null unless exactly one item is selected; with two selected items it is null.
    /// </summary>
    public IItem? SelectedItem => SelectedItems.Length == 1 ? SelectedItems[0] : null;

    public SelectionPath SelectionPath { get; private set; } = SelectionPath.None;

    public object? SelectedProperties { get; private set; }
    /// <summary>Выделяет строку. Пустая <c>item</c> снимает выделение.</summary>
    public void Select(IItem? item)
    {
        Select(item is null ? ImmutableArray<IItem>.Empty : [item]);
    }

    /// <summary>Выделяет строки. Пустая последовательность снимает выделение.</summary>
    public void Select(ImmutableArray<IItem> items)
    {
        // Sorting by index among siblings makes the same set compare equal whatever order it was
        // given in; picking siblings at indexes 3 then 1 stores them as [1, 3]. OrderBy is stable,
        // so items with equal indexes keep their input order.
        var sorted = items.OrderBy(PlaceAmongSiblings).ToImmutableArray();
        // An unchanged selection raises nothing and leaves the panels alone.
        if (sorted.SequenceEqual(SelectedItems)) return;
        SelectedItems = sorted;
        if (MoveToTabOf(sorted)) Raise(nameof(TabInSight), nameof(PanelInSight));
        Raise(nameof(SelectedItems), nameof(SelectedItem));
        // A fresh selection from outside does not ask the panels to keep their own pick.
        RefreshSelection(keepPick: false);
    }

    /// <summary>Отмечает строку отчёта и, если товар не показывает аварию сам, переходит к её месту в проекте.</summary>
    public void GoToFault(FaultRow? row)
    {
        Checks.Pick(row);
        // The fault pane pick always happens, but navigation needs a row that the product does not
        // show itself and a fault that has a place.
        if (row is not null && !Product.ShowOutside(row.Fault) && row.Fault.Place is { } place) GoTo(place);
    }

    public void GoTo(TreeRowKey key)
    {
        // When the key is in no tab and the product agrees to show the whole project, the trees
        // are rebuilt. The key is then tried first and the old project rows follow as fallbacks;
        // otherwise nothing happens.
        if (Find(key) is { } found) Select(found);
        else if (Product.ShowWhole()) ShowTrees([key, .. PickedRows.Select(selected => selected.Key)]);
    }

    /// <summary>
    /// Only a single selected project row survives by key; with several or none selected, the
    /// rebuild clears the selection.
    /// </summary>
    public void RefreshAfterEdit() => RebuildSelecting(PickedRow?.Key);

    public void ReturnToRow()
    {
        foreach (var panel in Product.Panels) panel.ReturnToRow();
    }

    /// <summary>Переносит перетащенные узлы на цель.</summary>
    public void Drop(IEnumerable<IItem> dragged, IItem target)
    {
        Guard.ThrowIf.Argument.IsNull(dragged, nameof(dragged));
        Product.Drop([.. dragged], target);
    }

    public bool CanDrop(IEnumerable<IItem> dragged, IItem target)
    {
        Guard.ThrowIf.Argument.IsNull(dragged, nameof(dragged));
        return Product.CanDrop([.. dragged], target);
    }

    /// <summary>
    /// Выполняет правку, пришедшую снаружи окна, под историей (если она есть)
    /// и перестраивает вид, сохраняя выделение.
    /// </summary>
    /// <returns>Принята ли правка.</returns>
    public bool RunFromOutside(Func<bool> edit)
    {
        Guard.ThrowIf.Argument.IsNull(edit, nameof(edit));
        // With a history the edit runs through Attempt, and with none it runs directly; a false
        // result skips the rebuild.
        if (!(_history?.Attempt(edit) ?? edit())) return false;
        // After the rebuild only the first previously picked row that still exists stays selected,
        // so a multi-selection shrinks to one row.
        RebuildSelecting([.. PickedRows.Select(row => row.Key)]);
        return true;
    }

    /// <summary>Вкладка, среди корней которой лежит корень строки; <see langword="null"/> — если такой нет.</summary>
    public IEditorTab? TabOf(IItem row)
    {
        Guard.ThrowIf.Argument.IsNull(row, nameof(row));

        var root = row.Root();
        // The row's root must be one of a tab's roots, and the first matching tab wins.
        return Product.Tabs.FirstOrDefault(tab => tab.Roots.Contains(root));
    }

    ImmutableArray<TreeRowKey> IEditorSelection.RowsAbove(IProjectRow row)
    {
        Guard.ThrowIf.Argument.IsNull(row, nameof(row));
        return RowsAbove(row);
    }

    IItem? IEditorSelection.Find(TreeRowKey key) => Find(key);

    void IEditorSelection.Refresh() => RefreshSelection(keepPick: true);

    void IEditorSelection.Rebuild(ImmutableArray<TreeRowKey> keys) => RebuildSelecting(keys);

    void IEditorSelection.ShowTrees(ImmutableArray<TreeRowKey> keys) => ShowTrees(keys);

    void IEditorSelection.ShowInProject(TreeRowKey key)
    {
        // The result of ShowWhole is ignored here, and the rebuild and pick happen either way.
        Product.ShowWhole();
        RebuildSelecting(key);
    }

    void IEditorSelection.Reveal(TreeRowKey key)
    {
        Rebuild();
        // If the key is still missing after a full rebuild and the product switches to the whole
        // project, the trees are rebuilt again before picking.
        if (Find(key) is null && Product.ShowWhole()) Product.RebuildTrees();
        PickAfterRebuild([key]);
    }

    private IProjectRow? PickedRow => SelectedItem as IProjectRow;

    private ImmutableArray<IProjectRow> PickedRows => SelectedItems.OfType<IProjectRow>().ToImmutableArray();

    /// <summary>
    /// A project change keeps the first previously picked project row that survives the rebuild.
    /// </summary>
    private void OnProjectChanged(object? e, EventArgs __)
    {
        RebuildSelecting([.. PickedRows.Select(row => row.Key)]);
    }

    private void OnTabChanged(object? sender, PropertyChangedEventArgs e)
    {
        // Only a Panel change on the tab now in sight matters; changes from other tabs are
        // ignored.
        if (e.PropertyName is not nameof(IEditorTab.Panel) || !ReferenceEquals(sender, TabInSight)) return;
        Raise(nameof(PanelInSight));
        ShowProperties();
    }

    private void OnPanelChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == nameof(IEditorPanel.SelectedProperties) && ReferenceEquals(sender, PanelInSight)) ShowProperties();
    }

    private void RebuildSelecting(TreeRowKey? key) => RebuildSelecting(key is { } existing ? [existing] : ImmutableArray<TreeRowKey>.Empty);

    private void RebuildSelecting(ImmutableArray<TreeRowKey> keys)
    {
        Rebuild();
        PickAfterRebuild(keys);
    }

    /// <summary>Перестраивает товар и обновляет по результату панель проверок.</summary>
    private void Rebuild() => Checks.Refresh(Product.Rebuild());

    private void ShowTrees(ImmutableArray<TreeRowKey> keys)
    {
        // Only the trees are rebuilt; the product model and the check pane are left as they were.
        Product.RebuildTrees();
        PickAfterRebuild(keys);
    }

    private void PickAfterRebuild(ImmutableArray<TreeRowKey> keys)
    {
        // The first key that resolves wins. From the public GoTo, for example, the new key comes
        // first and the old picks follow, so the old selection survives when the new key is
        // missing.
        var item = keys.Select(Find).FirstOrDefault(found => found is not null);
        // This sets the field directly and skips Select's sorting and equality check, so the
        // notifications below are always raised.
        SelectedItems = item is null ? ImmutableArray<IItem>.Empty : [item];
        // The target tab is worked out before the trees are shown, but its notifications are
        // raised only after the trees are shown.
        var moved = MoveToTabOf(SelectedItems);
        foreach (var tree in Trees) tree.Show();
        if (moved) Raise(nameof(TabInSight), nameof(PanelInSight));
        Raise(nameof(SelectedItems), nameof(SelectedItem));
        RefreshSelection(keepPick: true);
    }

    private bool MoveToTabOf(ImmutableArray<IItem> rows)
    {
        if (rows.IsEmpty) return false;
        // Only the first row decides the tab; a row under no tab, or under the current tab, leaves
        // the tab unchanged.
        var tab = TabOf(rows[0]);
        if (tab is null || ReferenceEquals(tab, _tabInSight)) return false;
        _tabInSight = tab;
        return true;
    }

    private void GoTo(IItem row)
    {
        // A project row missing from the trees that the product can bring into view is picked by
        // key after a tree rebuild; any other row is selected as it is.
        if (row is IProjectRow pick && Find(pick.Key) is null && Product.Bring(row))
        {
            ShowTrees([pick.Key]);
            return;
        }
        Select(row);
    }

    private IItem? Find(TreeRowKey key)
    {
        foreach (var tab in Product.Tabs)
        {
            if (tab.Roots.Find(key) is { } found) return found;
        }
        return null;
    }

    private ImmutableArray<TreeRowKey> RowsAbove(IProjectRow row)
    {
        var keys = ImmutableArray.CreateBuilder<TreeRowKey>();
        var node = row;
        // The walk stops at the first parent key that is missing or does not resolve to a project
        // row, and keys go from the nearest parent upward; for C under B under A it returns [B,
        // A].
        while (node.ParentKey is { } key && Find(key) is IProjectRow parent)
        {
            keys.Add(key);
            node = parent;
        }
        return keys.ToImmutable();
    }

    private void RefreshSelection(bool keepPick)
    {
        // Every panel gets the new selection before the path and properties are worked out.
        foreach (var panel in Product.Panels) panel.Show(SelectedItems, keepPick);
        SelectionPath = Product.PathOf(SelectedItems);
        Raise(nameof(SelectionPath));
        ShowProperties();
        foreach (var item in _statefulBarItems) item.Refresh();
    }

    private void ShowProperties()
    {
        // The panel's own properties come first; otherwise new properties are created for a single
        // picked project row, and the result is null when there is neither.
        SelectedProperties = PanelInSight.SelectedProperties ?? PickedRow?.CreateProperties();
        Raise(nameof(SelectedProperties));
    }

    private int PlaceAmongSiblings(IItem row)
    {
        if (row.Parent is { } parent) return parent.Children.IndexOf(row);
        // For a root row, IndexOf returns -1 in tabs that do not hold it, so Max gives its real
        // index, or -1 if no tab holds it.
        return Product.Tabs.Max(tab => tab.Roots.IndexOf(row));
    }

    private void Raise(params string[] propertyNames)
    {
        // Notifications are raised in the order the names are given.
        foreach (var propertyName in propertyNames) PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <inheritdoc/>
    IProjectRow IEditorSelection.SelectedRow => SelectedItems.Length == 1 ? SelectedItems[0] as IProjectRow : null;

    /// <inheritdoc/>
    ImmutableArray<IProjectRow> IEditorSelection.SelectedRows => SelectedItems.OfType<IProjectRow>().ToImmutableArray();

    /// <inheritdoc/>
    void IEditorSelection.Show(TreeRowKey key) => ((IEditorSelection)this).Rebuild(ImmutableArray.Create(key));
}
