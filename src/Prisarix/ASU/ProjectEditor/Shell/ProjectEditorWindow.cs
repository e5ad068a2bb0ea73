/*
 * Hosts a project editor window that mirrors an EditorWindowModel: one tab per tree, one styled
 * pane per editor panel, a collapsible checks row, a faults list and a guide overlay. User actions
 * in the trees, tabs, property grid and faults list go to the model through GuardedAction.Run, and
 * many of them are deferred with Dispatcher.BeginInvoke. Model property changes come back through
 * OnWindowModelChanged and the checks and guide handlers. The _showingTree flag is set while the
 * window changes tree or tab selection itself, so the selection events this raises are not sent
 * back to the model. A row selected in a tab that is not in sight is remembered per tree and
 * selected again when that tab is shown.
 */
using Prisarix.ASU.ProjectEditor.Shell.Checks;
using Prisarix.ObjectLib.ASU.Db.Rows;
using Prisarix.Studio.Tree;
using Prisarix.Studio.WPF.TreeControl;
using Prisarix.Studio.WPF.TreeControl.ViewModel;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using Prisarix.Studio.Forms;
using TreeControl = Prisarix.Studio.WPF.TreeControl.TreeControl;

namespace Prisarix.ASU.ProjectEditor.Shell;

public sealed partial class ProjectEditorWindow : Window
{
    /// <summary>
    /// KeepFocusHook answers this window message id by setting handled and returning 1, and passes
    /// every other message on.
    /// </summary>
    private const int WmKeepFocus = 0x7101;
    /// <summary>
    /// Lowest height of the checks row while it is shown; hiding sets the minimum to 0 so the row
    /// can shrink to nothing.
    /// </summary>
    private const double ChecksMinHeight = 80;

    private readonly EditorWindowModel _window;
    /// <summary>
    /// One frame per tree tab, added in the same order as TreeTabs.Items.
    /// </summary>
    private readonly List<TreeFrame> _trees = new();
    /// <summary>
    /// Maps each panel to its hosting border so ShowPanelInSight can switch visibility by
    /// reference.
    /// </summary>
    private readonly Dictionary<IEditorPanel, Border> _panels = new();
    /// <summary>
    /// Key of the row selected in a tree whose tab is not in sight, read back when that tab is
    /// selected again; removed whenever a selection is made in that tree.
    /// </summary>
    private readonly Dictionary<TreeControl, TreeRowKey> _rowsOutOfSight = new();

    /// <summary>
    /// While true, the tree and tab selection handlers return early, so selection the window sets
    /// itself is not echoed to the model.
    /// </summary>
    private bool _showingTree;
    /// <summary>
    /// Joins ShowGuide calls: while one show is waiting on the dispatcher, more calls return, so
    /// Loaded followed by SizeChanged lays the guide out once.
    /// </summary>
    private bool _guideQueued;
    /// <summary>
    /// Height the checks row had before it was last hidden, restored when shown; starts at 200.
    /// </summary>
    private GridLength _checksHeight = new(200);

    public ProjectEditorWindow(EditorWindowModel window)
    {
        Guard.ThrowIf.Argument.IsNull(window, nameof(window));

        _window = window;
        InitializeComponent();

        // Checked after InitializeComponent because named XAML elements are assigned there.
        Guard.ThrowIf.Field.IsNull(Dispatcher, nameof(Dispatcher));
        Guard.ThrowIf.Field.IsNull(PropertiesGrid, nameof(PropertiesGrid));
        Guard.ThrowIf.Field.IsNull(GuideLayer, nameof(GuideLayer));

        // Product templates are merged before trees and panels are built, so resources they define
        // are found when those controls are created.
        foreach (var source in window.Product.Templates)
        {
            Resources.MergedDictionaries.Add((ResourceDictionary)Application.LoadComponent(source));
        }

        DataContext = window;
        _window.PropertyChanged += OnWindowModelChanged;

        foreach (var tab in window.Trees)
        {
            AddTree(tab);
        }

        foreach (var panel in window.Product.Panels)
        {
            AddPanel(panel);
        }

        // Set before SelectionChanged is subscribed below, so this first selection does not call
        // back into the model.
        TreeTabs.SelectedItem = FrameOf(window.TabInSight)?.Item;

        ShowPanelInSight();

        TreeTabs.SelectionChanged += OnTreesSelectionChanged;
        // The model is refreshed after the grid's edit event has finished, through the dispatcher.
        PropertiesGrid.PropertyValueChanged += (_, _) => Dispatcher.BeginInvoke(() => GuardedAction.Run(_window.RefreshAfterEdit));
        // The hook needs a window handle, which exists only from SourceInitialized on.
        SourceInitialized += (_, _) => HwndSource.FromHwnd(new WindowInteropHelper(this).Handle)?.AddHook(KeepFocusHook);

        // Registered with handledEventsToo so the mouse-up still arrives after the list item has
        // handled it; clicking an already selected fault still navigates.
        FaultsList.AddHandler(MouseLeftButtonUpEvent, new MouseButtonEventHandler(OnFaultClick), true);
        _window.Checks.PropertyChanged += OnChecksPropertyChanged;
        _window.Guide.PropertyChanged += OnGuideChanged;
        GuideLayer.MouseLeftButtonDown += OnGuidePress;
        GuideLayer.MouseLeftButtonUp += OnGuideClick;
        Loaded += (_, _) => ShowGuide();
        SizeChanged += (_, _) => ShowGuide();
    }

    /// <summary>
    /// Ctrl+F, with no other modifier, focuses the search of the tree in sight; Ctrl+Tab and
    /// Ctrl+Shift+Tab cycle the tree tabs with wrap-around.
    /// </summary>
    protected override void OnKeyDown(KeyEventArgs e)
    {
        Guard.ThrowIf.Argument.IsNull(e, nameof(e));

        var modifiers = e.KeyboardDevice.Modifiers;

        if (e.Key is Key.F && modifiers == ModifierKeys.Control &&
            FrameInSight is { } current)
        {
            current.View.FocusSearch();
            e.Handled = true;
        }
        else if (e.Key is Key.Tab && modifiers.HasFlag(ModifierKeys.Control))
        {
            var step = modifiers.HasFlag(ModifierKeys.Shift) ? -1 : 1;
            var count = TreeTabs.Items.Count;
            // Adding count keeps the value non-negative before the modulo: with 3 tabs at index 0,
            // Ctrl+Shift+Tab gives (0 - 1 + 3) % 3 = 2.
            TreeTabs.SelectedIndex = (TreeTabs.SelectedIndex + step + count) % count;
            e.Handled = true;
        }
    }

    private void AddTree(TreeTab tab)
    {
        var view = new TreeTabView(tab, _window.Product.TreeHeader);
        var item = new TabItem { Header = tab.Tab.Title, Content = view };

        var frame = new TreeFrame(tab, item, view);
        _trees.Add(frame);
        TreeTabs.Items.Add(item);

        var tree = frame.Tree;
        tree.SelectionChanged += OnTreeSelectionChanged;
        tree.ItemClick += (_, _) => GuardedAction.Run(_window.ReturnToRow);
        AllowDrops(tree);

        // The tab's Open runs after the double-click event has been processed.
        tree.DblClick += (_, _) => Dispatcher.BeginInvoke(() => GuardedAction.Run(tab.Tab.Open));

        // The tree is filled again whenever the tab's Roots change.
        tab.PropertyChanged += (_, e) =>
        {
            if (e.PropertyName == nameof(TreeTab.Roots))
            {
                ShowTree(frame);
            }
        };

        ShowTree(frame);
    }

    private void AddPanel(IEditorPanel panel)
    {
        // Each panel sits in its own border styled by the "Pane" resource; the ContentControl is
        // not focusable, so keyboard focus goes to the panel itself.
        var border = new Border
        {
            Style = (Style)FindResource("Pane"),
            Child = new ContentControl { Content = panel, Focusable = false }
        };

        Panels.Children.Add(border);
        _panels.Add(panel, border);
    }

    private void AllowDrops(TreeControl tree)
    {
        tree.AllowDragAndDrop = true;
        tree.DragsSelectedRows = true;
        // The drop is deferred so the model changes after the drag event returns, while CanDrop is
        // answered at once because the result is read from the event arguments.
        tree.DragAndDrop += (_, e) => Dispatcher.BeginInvoke(
            () => GuardedAction.Run(() => _window.Drop(e.DragedItem, e.TargetItem)));

        tree.DragOverItem += (_, e) => GuardedAction.Run(
            () => e.CanDrop = _window.CanDrop(e.DraggedItems, e.TargetItem));
    }

    private static IntPtr KeepFocusHook(IntPtr hwnd, int message, IntPtr wParam, IntPtr lParam, ref bool handled)
    {
        if (message != WmKeepFocus)
        {
            return IntPtr.Zero;
        }

        handled = true;
        return new IntPtr(1);
    }

    private void OnWindowModelChanged(object? sender, PropertyChangedEventArgs e)
    {
        switch (e.PropertyName)
        {
            case nameof(EditorWindowModel.SelectedItems):
                ShowSelection();
                break;

            case nameof(EditorWindowModel.PanelInSight):
                ShowPanelInSight();
                ShowGuide();
                break;

            case nameof(EditorWindowModel.ChecksShown):
                ShowChecks();
                ShowGuide();
                break;
        }

        // Commands are re-queried after every model property change, not only the three handled
        // above.
        CommandManager.InvalidateRequerySuggested();
    }

    /// <summary>
    /// Replaces the tree's items with a new list from Roots and expands again the nodes that were
    /// toggled. The tab in sight selects the model's selected item; another tab keeps the key of
    /// its selected or remembered row only if Roots still contains it, otherwise the key is
    /// dropped.
    /// </summary>
    private void ShowTree(TreeFrame frame)
    {
        var tree = frame.Tree;
        _showingTree = true;

        try
        {
            // Taken before ItemsSource is replaced so expansion and selection can be restored
            // afterwards.
            var toggled = tree.Nodes.Toggled<TreeRowKey>();
            var selected = tree.SelectedItems.FirstOrDefault();
            // The row selected now wins; otherwise a key remembered earlier is used.
            var remembered = selected is IProjectRow box
                ? box.Key
                : _rowsOutOfSight.TryGetValue(tree, out var key)
                    ? key
                    : (TreeRowKey?)null;

            var roots = frame.Tab.Roots;
            tree.ItemsSource = roots.ToList();
            tree.Nodes.Expand(toggled);

            if (frame.Item.IsSelected)
            {
                if (_window.SelectedItem is { } window)
                {
                    tree.SelectItem(window);
                }
            }
            else if (remembered is { } reference && roots.Find(reference) is not null)
            {
                _rowsOutOfSight[tree] = reference;
            }
            else
            {
                _rowsOutOfSight.Remove(tree);
            }
        }
        finally
        {
            _showingTree = false;
        }
    }

    private TreeFrame? FrameOf(IEditorTab? tab)
    {
        return _trees.FirstOrDefault(frame => ReferenceEquals(frame.Tab.Tab, tab));
    }

    private TreeFrame? FrameInSight => _trees.FirstOrDefault(frame => frame.Item.IsSelected);

    /// <summary>
    /// Brings the tab owning the model's selected item into sight and selects the item in its tree.
    /// Nothing happens when the item has no frame, or when its tab is in sight and the tree already
    /// holds the model's selection in the same order.
    /// </summary>
    private void ShowSelection()
    {
        var item = _window.SelectedItem;
        if (item is null || FrameOf(_window.TabOf(item)) is not { } frame)
        {
            return;
        }

        if (frame.Item.IsSelected && _window.SelectedItems.SequenceEqual(frame.Tree.SelectedItems))
        {
            return;
        }

        _showingTree = true;

        try
        {
            // Selecting the tab raises TreeTabs.SelectionChanged; with the flag set, that handler
            // only adjusts keyboard focus.
            frame.Item.IsSelected = true;
            frame.Tree.SelectItem(item);
            _rowsOutOfSight.Remove(frame.Tree);
        }
        finally
        {
            _showingTree = false;
        }
    }

    private void ShowPanelInSight()
    {
        foreach (var (panel, pane) in _panels)
        {
            // Only the panel reference-equal to PanelInSight is visible; when it is null, every
            // pane is collapsed.
            pane.Visibility = ReferenceEquals(panel, _window.PanelInSight) ? Visibility.Visible : Visibility.Collapsed;
        }
    }

    private void ShowChecks()
    {
        if (_window.ChecksShown)
        {
            ChecksRow.Height = _checksHeight;
            ChecksRow.MinHeight = ChecksMinHeight;
        }
        else
        {
            // The current height is saved before the minimum and height drop to 0, so showing the
            // row again restores the size it had.
            _checksHeight = ChecksRow.Height;
            ChecksRow.MinHeight = 0;
            ChecksRow.Height = new GridLength(0);
        }
    }

    /// <summary>
    /// A selection made by the user forgets the remembered row of that tree and sends the whole
    /// selection to the model.
    /// </summary>
    private void OnTreeSelectionChanged(object? sender, EventArgs e)
    {
        if (_showingTree || sender is not TreeControl tree)
        {
            return;
        }

        _rowsOutOfSight.Remove(tree);
        GuardedAction.Run(() => _window.Select(tree.SelectedItems.ToImmutableArray()));
    }

    /// <summary>
    /// When the user selects a tab, the model's TabInSight follows; a remembered row still found in
    /// Roots is selected again, otherwise the tree's current selection is sent.
    /// </summary>
    private void OnTreesSelectionChanged(object _, SelectionChangedEventArgs __)
    {
        KeepKeyboardInTrees();

        if (_showingTree || FrameInSight is not { } frame)
        {
            return;
        }

        GuardedAction.Run(() => _window.TabInSight = frame.Tab.Tab);

        if (_rowsOutOfSight.TryGetValue(frame.Tree, out var key) &&
            frame.Tab.Roots.Find(key) is { } item)
        {
            ShowRemembered(frame.Tree, item);
        }
        else
        {
            GuardedAction.Run(() => _window.Select(frame.Tree.SelectedItems.ToImmutableArray()));
        }
    }

    /// <summary>
    /// Runs only when focus was already in the tree pane, and at Loaded priority so focus moves
    /// after the new tab's content is laid out.
    /// </summary>
    private void KeepKeyboardInTrees()
    {
        if (TreePane.IsKeyboardFocusWithin)
        {
            _ = Dispatcher.BeginInvoke(() =>
                TreePane.MoveFocus(new TraversalRequest(FocusNavigationDirection.First)),
                System.Windows.Threading.DispatcherPriority.Loaded);
        }
    }

    /// <summary>
    /// Clears the key, selects the row under the flag so OnTreeSelectionChanged ignores it, then
    /// tells the model about that single row.
    /// </summary>
    private void ShowRemembered(TreeControl tree, IItem row)
    {
        _rowsOutOfSight.Remove(tree);
        _showingTree = true;

        try
        {
            tree.SelectItem(row);
        }
        finally
        {
            _showingTree = false;
        }

        GuardedAction.Run(() => _window.Select(row));
    }

    /// <summary>
    /// Returns while the left button is down, leaving mouse selection to OnFaultClick on release,
    /// so one click does not navigate twice.
    /// </summary>
    private void OnFaultSelectionChanged(object _, SelectionChangedEventArgs __)
    {
        if (FaultsList.SelectedItem is not FaultRow row ||
            Mouse.LeftButton == MouseButtonState.Pressed)
        {
            return;
        }

        GuardedAction.Run(() => _window.GoToFault(row));
    }

    private void OnFaultClick(object _, MouseButtonEventArgs e)
    {
        // The list item is found from the element under the click; a click outside any item does
        // nothing.
        if (e.OriginalSource is not DependencyObject source ||
            ItemsControl.ContainerFromElement(FaultsList, source) is not ListBoxItem row ||
            row.DataContext is not FaultRow fault)
        {
            return;
        }

        GuardedAction.Run(() => _window.GoToFault(fault));
    }

    /// <summary>
    /// When Faults changes, the scroll offset is saved and set back after layout so the list keeps
    /// its position.
    /// </summary>
    private void OnChecksPropertyChanged(object? _, PropertyChangedEventArgs e)
    {
        if (e.PropertyName != nameof(CheckPane.Faults))
        {
            return;
        }

        if (ScrollOf(FaultsList) is not { } scroll)
        {
            return;
        }

        var offset = scroll.VerticalOffset;

        Dispatcher.BeginInvoke(() =>
            scroll.ScrollToVerticalOffset(offset),
            System.Windows.Threading.DispatcherPriority.Loaded);
    }

    private void OnGuideChanged(object? _, PropertyChangedEventArgs e)
    {
        if (e.PropertyName != nameof(EditorGuide.IsShown))
        {
            return;
        }

        if (_window.Guide.IsShown)
        {
            ShowGuide();
        }
        else
        {
            // Read before Clear, so focus moves to the tree pane only if it was inside the guide.
            var hadFocus = GuideLayer.IsKeyboardFocusWithin;
            GuideLayer.Clear();

            if (hadFocus)
            {
                TreePane.MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
            }
        }
    }

    /// <summary>
    /// Deferred at Loaded priority; IsShown is checked again because the guide may have been hidden
    /// before the call runs.
    /// </summary>
    private void ShowGuide()
    {
        if (!_window.Guide.IsShown || !IsLoaded || _guideQueued)
        {
            return;
        }

        _guideQueued = true;

        Dispatcher.BeginInvoke(() =>
        {
            _guideQueued = false;

            if (!_window.Guide.IsShown)
            {
                return;
            }

            GuideLayer.Show(Root);
            GuideLayer.Focus();
        },
        System.Windows.Threading.DispatcherPriority.Loaded);
    }

    /// <summary>
    /// Capturing the mouse brings the matching release back to the layer; handling the press keeps
    /// it from reaching controls below.
    /// </summary>
    private void OnGuidePress(object _, MouseButtonEventArgs e)
    {
        e.Handled = true;
        GuideLayer.CaptureMouse();
    }

    private void OnGuideClick(object _, MouseButtonEventArgs e)
    {
        // A release without capture, from a press that started elsewhere, is ignored.
        if (!GuideLayer.IsMouseCaptured)
        {
            return;
        }

        e.Handled = true;
        GuideLayer.ReleaseMouseCapture();

        // The release point is tested against TreeTabs under the overlay: a tab header selects
        // that tab, any other spot hides the guide.
        if (VisualTreeHelper.HitTest(TreeTabs, e.GetPosition(TreeTabs))?.VisualHit is { } hit &&
            ItemsControl.ContainerFromElement(TreeTabs, hit) is TabItem tab)
        {
            tab.IsSelected = true;
        }
        else
        {
            _window.Guide.HideCommand.Execute(null);
        }
    }

    /// <summary>
    /// Depth-first search of the visual children, returning the first ScrollViewer; the element
    /// itself is not tested, and null comes back if none is found.
    /// </summary>
    private static ScrollViewer? ScrollOf(DependencyObject element)
    {
        for (var index = 0; index < VisualTreeHelper.GetChildrenCount(element); index++)
        {
            var child = VisualTreeHelper.GetChild(element, index);

            if ((child as ScrollViewer ?? ScrollOf(child)) is { } scroll)
            {
                return scroll;
            }
        }

        return null;
    }

    /// <summary>
    /// Ties a model tab to its TabItem and view, with Tree as a shortcut to the view's tree
    /// control.
    /// </summary>
    private sealed record TreeFrame(TreeTab Tab, TabItem Item, TreeTabView View)
    {
        public TreeControl Tree => View.Tree;
    }
}
