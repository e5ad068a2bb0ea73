using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using Prisarix.Kit.ContextMenu;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Tree;
using Prisarix.Studio.WPF.TreeControl.ViewModel;

namespace Prisarix.Studio.WPF.TreeControl;

/// <summary>
/// WPF tree of items. Each root item is shown with its children (composite items) and, for
/// categorized composites, folders of categories. The tree filters items (hidden, dimmed),
/// sorts them (by text, by a comparer or by a sort table), selects one or several of them,
/// builds their context menus, and keeps expand states by path (texts from the root, parted by
/// '\').
/// </summary>
public class TreeControl : UserControl, ITreeControl
{
	private const char PathSeparator = '\\';

	private readonly TreeViewData _data = new TreeViewData();
	private readonly TreeView _treeView;
	private readonly ToolBar _upDownToolBar;
	private readonly List<ItemViewModel> _selected = new List<ItemViewModel>();
	private int _selectionDepth;
	private bool _selectionChangedDuringBatch;
	private int _updateDepth;
	private Point _dragStart;
	private ItemViewModel _dragNode;
	private List<string> _lastExpandState = new List<string>();
	private List<string> _lastSelectedState = new List<string>();
	private ISortTableItem _sortTable;
	private IPropertyGridControl _propertyGrid;
	private bool _showFiltredItems;
	private double _filtredItemsOpacity = 0.5;

	public TreeControl()
	{
		_treeView = new TreeView { ItemsSource = _data, ItemTemplate = CreateItemTemplate(), ItemContainerStyle = CreateItemContainerStyle() };
		_treeView.SelectedItemChanged += TreeViewSelectedItemChanged;
		_treeView.MouseDoubleClick += TreeViewMouseDoubleClick;
		_treeView.PreviewMouseLeftButtonDown += TreeViewPreviewMouseLeftButtonDown;
		_treeView.PreviewMouseMove += TreeViewPreviewMouseMove;
		_treeView.DragOver += TreeViewDragOver;
		_treeView.Drop += TreeViewDrop;
		_treeView.KeyDown += TreeViewKeyDown;
		_treeView.ContextMenuOpening += TreeViewContextMenuOpening;
		_treeView.ContextMenu = new ContextMenu();

		var upButton = new Button { Content = "▲", ToolTip = "Up" };
		upButton.Click += (sender, e) => MoveUpSelectedItem();
		var downButton = new Button { Content = "▼", ToolTip = "Down" };
		downButton.Click += (sender, e) => MoveDownSelectedItem();
		_upDownToolBar = new ToolBar { Visibility = Visibility.Collapsed };
		_upDownToolBar.Items.Add(upButton);
		_upDownToolBar.Items.Add(downButton);

		var panel = new DockPanel();
		DockPanel.SetDock(_upDownToolBar, Dock.Top);
		panel.Children.Add(_upDownToolBar);
		panel.Children.Add(_treeView);
		Content = panel;

		_data.CollectionChanged += (sender, e) => OnItemsChanged();
	}

	#region Nested types

	/// <summary>
	/// Data of a drop of tree items onto an item.
	/// </summary>
	public sealed class DragAndDropEventArgs : EventArgs
	{
		public DragAndDropEventArgs(IItem targetItem, IItem[] dragedItem)
		{
			TargetItem = targetItem;
			DragedItem = dragedItem ?? new IItem[0];
		}

		/// <summary>
		/// The item the others were dropped on; null when they were dropped beside the items.
		/// </summary>
		public IItem TargetItem { get; }

		/// <summary>
		/// The dropped items.
		/// </summary>
		public IItem[] DragedItem { get; }
	}

	/// <summary>
	/// Data of a drag of tree items over an item: the handler says whether they may be dropped
	/// there.
	/// </summary>
	public sealed class DragOverItemEventArgs : EventArgs
	{
		public DragOverItemEventArgs(IItem targetItem, IItem[] draggedItems)
		{
			TargetItem = targetItem;
			DraggedItems = draggedItems ?? new IItem[0];
		}

		/// <summary>
		/// The item under the mouse; null when the items are dragged beside the items.
		/// </summary>
		public IItem TargetItem { get; }

		/// <summary>
		/// The dragged items.
		/// </summary>
		public IItem[] DraggedItems { get; }

		/// <summary>
		/// Whether the items may be dropped on <see cref="TargetItem"/>; true unless a handler says
		/// otherwise.
		/// </summary>
		public bool CanDrop { get; set; } = true;
	}

	/// <summary>
	/// Data of two children of one element that changed places.
	/// </summary>
	public sealed class SwapItemsEventArgs : EventArgs
	{
		public SwapItemsEventArgs(IItemComposite parent, int item1Index, int item2Index)
		{
			Parent = parent;
			Item1Index = item1Index;
			Item2Index = item2Index;
		}

		public IItemComposite Parent { get; }

		public int Item1Index { get; }

		public int Item2Index { get; }
	}

	#endregion

	#region Events

	public event EventHandler<EventArgs> SelectionChanged;

	public event EventHandler SelectedItemChanged;

	public event EventHandler DblClick;

	public event EventHandler ItemClick;

	public event EventHandler<EventArgs> AfterCheck;

	public event RoutedEventHandler ItemsChanged;

	public event KeyEventHandler TreeKeyDown;

	public event EventHandler<DragAndDropEventArgs> DragAndDrop;

	/// <summary>
	/// Raised while items of the tree are dragged over an item, to ask whether they may be dropped
	/// there; a drop that a handler refuses does not happen.
	/// </summary>
	public event EventHandler<DragOverItemEventArgs> DragOverItem;

	public event EventHandler<SwapItemsEventArgs> SwapItemsEvent;

	public event EventHandler PropertyGridChanged;

	#endregion

	#region Settings

	public SelectionModeEnum SelectionMode { get; set; } = SelectionModeEnum.Single;

	public bool CheckBoxes { get; set; }

	public bool ShowImages { get; set; } = true;

	public bool ShowItemImage { get; set; } = true;

	public bool IsReadOnly { get; set; }

	public bool AllowDragAndDrop { get; set; }

	/// <summary>
	/// Whether a drag carries all the selected items; otherwise it carries the item the drag
	/// started on.
	/// </summary>
	public bool DragsSelectedRows { get; set; }

	public bool ExpandOnDoubleClick { get; set; } = true;

	public bool EditTextOnF2 { get; set; }

	public bool ShowColapseChildrenButton { get; set; }

	public bool ShowNodeToolTips { get; set; } = true;

	public bool ShowUpDownToolBar
	{
		get => _upDownToolBar.Visibility == Visibility.Visible;
		set => _upDownToolBar.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
	}

	/// <summary>
	/// Whether items that do not pass <see cref="Filter"/> are shown (dimmed) rather than hidden.
	/// </summary>
	public bool ShowFiltredItems
	{
		get => _showFiltredItems;
		set
		{
			_showFiltredItems = value;
			RefreshVisibility();
		}
	}

	/// <summary>
	/// Opacity of the items that do not pass <see cref="Filter"/>.
	/// </summary>
	public double FiltredItemsOpacity
	{
		get => _filtredItemsOpacity;
		set
		{
			_filtredItemsOpacity = value;
			RefreshVisibility();
		}
	}

	public SortOrder Sorting { get; set; } = SortOrder.NONE;

	/// <summary>
	/// Same as <see cref="Sorting"/>.
	/// </summary>
	public SortOrder SortOrder
	{
		get => Sorting;
		set => Sorting = value;
	}

	public IComparer<IItem> ItemSorter { get; set; }

	public IComparer<string> NodeTextSorter { get; set; }

	/// <summary>
	/// Orders the nodes of one level as the sort table does; null without a sort table.
	/// </summary>
	public IComparer<ItemViewModel> TableSorter { get; private set; }

	/// <summary>
	/// The order and the expand state of the items; null for none.
	/// </summary>
	public ISortTableItem SortTable
	{
		get => _sortTable;
		set
		{
			_sortTable = value;
			TableSorter = value == null ? null : new SortTableComparer(this);
		}
	}

	private Predicate<IItem> _filter;
	private Predicate<IItem> _visibilityFilter;

	public Predicate<IItem> Filter
	{
		get => _filter;
		set
		{
			_filter = value;
			RefreshVisibility();
		}
	}

	public Predicate<IItem> VisibilityFilter
	{
		get => _visibilityFilter;
		set
		{
			_visibilityFilter = value;
			RefreshVisibility();
		}
	}

	public Predicate<IItem> ExpandFilter { get; set; }

	public IContextMenuManager ContextMenuManager { get; set; }

	public IPropertyGridControl PropertyGrid
	{
		get => _propertyGrid;
		set
		{
			_propertyGrid = value;
			PropertyGridChanged?.Invoke(this, EventArgs.Empty);
		}
	}

	#endregion

	#region Roots

	/// <summary>
	/// Nodes of the roots.
	/// </summary>
	public IReadOnlyList<ItemViewModel> Nodes => _data;

	public List<IItem> RootList => _data.Select(node => node.Item).Where(item => item != null).ToList();

	public bool HasVisibleRoots => _data.Any(node => node.IsShow);

	/// <summary>
	/// The roots of the tree. Setting them builds the tree again from the new roots, without the
	/// former expand state and selection.
	/// </summary>
	public IEnumerable<IItem> ItemsSource
	{
		get => RootList;
		set
		{
			_selected.Clear();
			_data.Clear();
			if (value != null)
			{
				foreach (var item in value)
				{
					AddRoot(item);
				}
			}

			OnSelectionChanged();
		}
	}

	/// <summary>
	/// The only root of the tree; null when the tree has no root or several. Setting it makes
	/// the item the only root (none for null).
	/// </summary>
	public IItem SingleRoot
	{
		get => _data.Count == 1 ? _data[0].Item : null;
		set => ItemsSource = value == null ? null : new[] { value };
	}

	public void AddRoot(IItem item)
	{
		if (item != null)
		{
			_data.AddRoot(item, this);
		}
	}

	public void InsertRoot(int index, IItem item)
	{
		if (item != null)
		{
			_data.InsertRoot(Math.Max(0, Math.Min(index, _data.Count)), item, this);
		}
	}

	public void AddRootAfter(IItem root, IItem addAfter)
	{
		if (root != null)
		{
			_data.AddRootAfter(root, addAfter, this);
		}
	}

	public void RemoveRoot(IItem item)
	{
		_data.RemoveRoot(item);
		_selected.RemoveAll(node => node.IsItemEquals(item));
	}

	public void ClearTree()
	{
		_selected.Clear();
		_data.Clear();
		OnSelectionChanged();
	}

	/// <summary>
	/// Builds the nodes of the roots again, keeping the expand state and the selection.
	/// </summary>
	public void ReloadTree()
	{
		var roots = RootList;
		var expanded = GetExpandedPaths();
		var selected = _selected.Select(GetPath).ToList();
		_selected.Clear();
		_data.Clear();
		foreach (var root in roots)
		{
			_data.AddRoot(root, this);
		}

		ApplyExpandedPaths(expanded, true);
		foreach (var path in selected)
		{
			var node = FindNodeByPath(path);
			if (node != null)
			{
				AddToSelection(node);
			}
		}

		OnSelectionChanged();
	}

	public void BeginUpdate()
	{
		if (_updateDepth++ == 0)
		{
			foreach (var node in _data)
			{
				node.StartUpdate();
			}
		}
	}

	public void EndUpdate()
	{
		if (_updateDepth == 0)
		{
			return;
		}

		if (--_updateDepth == 0)
		{
			foreach (var node in _data)
			{
				node.EndUpdate();
			}
		}
	}

	#endregion

	#region Expanding

	public void ExpandAll() => ForEachNode(node => node.IsExpanded = true);

	public void CollapseAll() => ForEachNode(node => node.IsExpanded = false);

	public void ExpandRoot()
	{
		foreach (var node in _data)
		{
			node.IsExpanded = true;
		}
	}

	/// <summary>
	/// Expands the nodes down to <paramref name="level"/> (the roots are level 1) and collapses the deeper ones.
	/// </summary>
	public void ExpandLevel(int level)
	{
		foreach (var node in _data)
		{
			ExpandLevel(node, level, 1);
		}
	}

	private static void ExpandLevel(ItemViewModel node, int level, int depth)
	{
		node.IsExpanded = depth < level;
		foreach (var child in node.Children)
		{
			ExpandLevel(child, level, depth + 1);
		}
	}

	/// <summary>
	/// Expands the nodes above the selected ones, so that they are in sight.
	/// </summary>
	public void ExpandSelected()
	{
		foreach (var node in _selected)
		{
			for (var parent = node.ParentViewModel; parent != null; parent = parent.ParentViewModel)
			{
				parent.IsExpanded = true;
			}
		}
	}

	public List<string> GetCollapsedItems()
	{
		var result = new List<string>();
		ForEachNode(node =>
		{
			if (!node.IsExpanded && node.Children.Count > 0)
			{
				result.Add(GetPath(node));
			}
		});
		return result;
	}

	/// <summary>
	/// Collapses the nodes of <paramref name="collapsedItems"/> and expands the others.
	/// </summary>
	public void SetCollapsedItems(IReadOnlyList<string> collapsedItems)
	{
		var collapsed = new HashSet<string>(collapsedItems ?? new string[0]);
		ForEachNode(node => node.IsExpanded = !collapsed.Contains(GetPath(node)));
	}

	public void SaveCurrentExpandState() => _lastExpandState = GetExpandedPaths();

	public void LoadLastExpandState() => ApplyExpandedPaths(_lastExpandState, true);

	public void SaveSelectedItemsExpandState() => _lastSelectedState = _selected.Select(GetPath).ToList();

	/// <summary>
	/// Expands the nodes down to the items that were selected when the state was saved.
	/// </summary>
	public void LoadSelectedItemsExpandState()
	{
		foreach (var path in _lastSelectedState)
		{
			var node = FindNodeByPath(path);
			for (var parent = node?.ParentViewModel; parent != null; parent = parent.ParentViewModel)
			{
				parent.IsExpanded = true;
			}
		}
	}

	/// <summary>
	/// Expands and collapses the nodes as the sort table says.
	/// </summary>
	public void SynchronizeExpandState()
	{
		ForEachNode(node =>
		{
			var expand = GetInitialExpandState(node);
			if (expand.HasValue)
			{
				node.IsExpanded = expand.Value;
			}
		});
	}

	/// <summary>
	/// A sort table of <typeparamref name="TSort"/> nodes for each root, holding the texts and the
	/// current expand state of the nodes.
	/// </summary>
	public List<ISortTableItem> BuildExpandState<TSort>() where TSort : SortTableItem, new()
	{
		var result = new List<ISortTableItem>();
		foreach (var node in _data)
		{
			var sortNode = BuildExpandState<TSort>(node);
			if (sortNode != null)
			{
				result.Add(sortNode);
			}
		}

		return result;
	}

	private static TSort BuildExpandState<TSort>(ItemViewModel node) where TSort : SortTableItem, new()
	{
		if (node.Item == null)
		{
			return null;
		}

		var sortNode = new TSort();
		sortNode.Build(node.Item);
		sortNode.Expand = node.IsExpanded;
		foreach (var child in Leaves(node.Children))
		{
			var childNode = BuildExpandState<TSort>(child);
			if (childNode != null)
			{
				sortNode.Children.Add(childNode);
			}
		}

		sortNode.HasChanges = false;
		return sortNode;
	}

	/// <summary>
	/// The nodes of items under <paramref name="nodes"/>, looking into the folders.
	/// </summary>
	private static IEnumerable<ItemViewModel> Leaves(IEnumerable<ItemViewModel> nodes)
	{
		foreach (var node in nodes)
		{
			if (node.Item == null)
			{
				foreach (var leaf in Leaves(node.Children))
				{
					yield return leaf;
				}
			}
			else
			{
				yield return node;
			}
		}
	}

	/// <summary>
	/// The expand state a new node starts with: that of the expand filter, else that of the sort
	/// table when its node keeps one; null when neither says.
	/// </summary>
	internal bool? GetInitialExpandState(ItemViewModel node)
	{
		if (node.Item == null)
		{
			return null;
		}

		if (ExpandFilter != null)
		{
			return ExpandFilter(node.Item);
		}

		var sortNode = FindSortNode(node);
		return sortNode != null && sortNode.OwnExpandFlag ? sortNode.Expand : (bool?)null;
	}

	private List<string> GetExpandedPaths()
	{
		var result = new List<string>();
		ForEachNode(node =>
		{
			if (node.IsExpanded)
			{
				result.Add(GetPath(node));
			}
		});
		return result;
	}

	private void ApplyExpandedPaths(ICollection<string> paths, bool collapseOthers)
	{
		var set = new HashSet<string>(paths);
		ForEachNode(node =>
		{
			if (set.Contains(GetPath(node)))
			{
				node.IsExpanded = true;
			}
			else if (collapseOthers)
			{
				node.IsExpanded = false;
			}
		});
	}

	#endregion

	#region Selection

	public IItem[] SelectedItems => _selected.Where(node => node.Item != null).Select(node => node.Item).ToArray();

	public IItem[] SelectedItemList => SelectedItems;

	/// <summary>
	/// The selected items; a selected folder stands for the items under it.
	/// </summary>
	public List<IItem> SelectedItemsThroughCategories
	{
		get
		{
			var result = new List<IItem>();
			foreach (var node in _selected)
			{
				if (node.Item != null)
				{
					result.Add(node.Item);
				}
				else
				{
					result.AddRange(Leaves(node.Children).Select(leaf => leaf.Item));
				}
			}

			return result.Distinct().ToList();
		}
	}

	public IItem SelectedItem
	{
		get => SelectedItems.FirstOrDefault();
		set => SelectItem(value);
	}

	/// <summary>
	/// Path of the first selected node; null when nothing is selected.
	/// </summary>
	public string SelectedItemPath => _selected.Count == 0 ? null : GetPath(_selected[0]);

	/// <summary>
	/// Selects the node of <paramref name="item"/>, or nothing for null.
	/// </summary>
	public void SelectItem(IItem item)
	{
		SelectNode(item == null ? null : FindNode(node => node.IsItemEquals(item)));
	}

	/// <summary>
	/// Selects the first node whose item <paramref name="predicate"/> matches.
	/// </summary>
	public void SelectItem(Predicate<IItem> predicate)
	{
		SelectNode(predicate == null ? null : FindNode(node => node.Item != null && predicate(node.Item)));
	}

	public void SelectItemByPath(string path)
	{
		SelectNode(FindNodeByPath(path));
	}

	/// <summary>
	/// The items of type <typeparamref name="T"/> among the selected nodes and, with
	/// <paramref name="recursive"/>, under them.
	/// </summary>
	public IEnumerable<T> GetItemsInSelected<T>(bool recursive = true) where T : class, IItem
	{
		var result = new List<T>();
		foreach (var node in _selected)
		{
			Collect(node, result, recursive);
		}

		return result.Distinct().ToList();
	}

	private static void Collect<T>(ItemViewModel node, List<T> result, bool recursive) where T : class, IItem
	{
		if (node.Item is T item)
		{
			result.Add(item);
		}

		if (recursive || node.Item == null)
		{
			foreach (var child in node.Children)
			{
				Collect(child, result, recursive);
			}
		}
	}

	/// <summary>
	/// Holds the selection notifications until <see cref="EndSelection"/>; the calls nest.
	/// </summary>
	public void StartSelection() => _selectionDepth++;

	public void EndSelection()
	{
		if (_selectionDepth == 0)
		{
			return;
		}

		if (--_selectionDepth == 0 && _selectionChangedDuringBatch)
		{
			_selectionChangedDuringBatch = false;
			OnSelectionChanged();
		}
	}

	/// <summary>
	/// Called by a node whose selection flag changed.
	/// </summary>
	internal void OnNodeSelectionChanged(ItemViewModel node)
	{
		if (node.IsSelected)
		{
			if (!_selected.Contains(node))
			{
				_selected.Add(node);
			}
		}
		else
		{
			_selected.Remove(node);
		}
	}

	private void SelectNode(ItemViewModel node)
	{
		StartSelection();
		try
		{
			foreach (var selected in _selected.ToList())
			{
				selected.IsSelected = false;
			}

			if (node != null)
			{
				for (var parent = node.ParentViewModel; parent != null; parent = parent.ParentViewModel)
				{
					parent.IsExpanded = true;
				}

				node.IsSelected = true;
			}

			_selectionChangedDuringBatch = true;
		}
		finally
		{
			EndSelection();
		}
	}

	private void AddToSelection(ItemViewModel node)
	{
		node.IsSelected = true;
	}

	private bool IsMultiple => SelectionMode == SelectionModeEnum.Multiple || SelectionMode == SelectionModeEnum.Recursive;

	private void TreeViewSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
	{
		if (!(e.NewValue is ItemViewModel node))
		{
			return;
		}

		if (IsMultiple && (Keyboard.Modifiers & ModifierKeys.Control) != 0)
		{
			// With Ctrl the node joins or leaves the selection.
			node.IsSelected = !_selected.Contains(node);
			OnSelectionChanged();
			return;
		}

		SelectNode(node);
	}

	/// <summary>
	/// Selects the node of <paramref name="item"/> again and opens its parents, so that the item
	/// shows in the tree; the selection listeners and the property grid are told.
	/// </summary>
	public void UpdateSelection(IItem item)
	{
		var node = item == null ? null : FindNode(n => n.IsItemEquals(item));
		if (node == null)
		{
			return;
		}

		for (var parent = node.ParentViewModel; parent != null; parent = parent.ParentViewModel)
		{
			parent.IsExpanded = true;
		}

		if (!_selected.Contains(node))
		{
			SelectNode(node);
		}
		else
		{
			OnSelectionChanged();
		}
	}

	/// <summary>
	/// Selects the first node, in tree order, that passes <see cref="Filter"/> and whose item is
	/// of <paramref name="type"/> (any item for null).
	/// </summary>
	public void SelectFirst(Type type)
	{
		var filter = Filter;
		var node = FindNode(n => n.Item != null
			&& (type == null || type.IsInstanceOfType(n.Item))
			&& (filter == null || filter(n.Item)));
		if (node != null)
		{
			UpdateSelection(node.Item);
		}
	}

	/// <summary>
	/// Applies <see cref="Filter"/> again after the items or the filter's conditions changed;
	/// <paramref name="deepRefresh"/> builds the nodes again too (items added or removed).
	/// </summary>
	public void OnFilterChanged(bool deepRefresh)
	{
		if (deepRefresh)
		{
			ReloadTree();
		}

		RefreshVisibility();
	}

	/// <summary>
	/// Tells the property grid and the selection listeners the current selection.
	/// </summary>
	public void OnSelectionChanged()
	{
		if (_selectionDepth > 0)
		{
			_selectionChangedDuringBatch = true;
			return;
		}

		var propertyGrid = PropertyGrid;
		if (propertyGrid != null)
		{
			var items = SelectedItems;
			if (items.Length > 1)
			{
				propertyGrid.SelectObjects(items.Cast<object>().ToArray(), null);
			}
			else
			{
				propertyGrid.SelectedObject = items.FirstOrDefault();
			}
		}

		SelectionChanged?.Invoke(this, EventArgs.Empty);
		SelectedItemChanged?.Invoke(this, EventArgs.Empty);
	}

	#endregion

	#region Moving

	public void MoveUpSelectedItem() => MoveItem(SelectedItem, true);

	public void MoveDownSelectedItem() => MoveItem(SelectedItem, false);

	public void MoveUpItem(IItem item) => MoveItem(item, true);

	public void MoveDownItem(IItem item) => MoveItem(item, false);

	/// <summary>
	/// Moves <paramref name="item"/> one place up or down among its siblings: a root among the
	/// roots, another item in the children of its parent (then <see cref="SwapItemsEvent"/> tells
	/// the two places).
	/// </summary>
	public void MoveItem(IItem item, bool moveUp)
	{
		if (item == null || IsReadOnly)
		{
			return;
		}

		var parent = item.Parent;
		if (parent == null || _data.Any(node => node.IsItemEquals(item)))
		{
			_data.MoveItem(item, moveUp);
			return;
		}

		var index = parent.Children.IndexOf(item);
		var other = moveUp ? index - 1 : index + 1;
		if (index < 0 || other < 0 || other >= parent.Children.Count)
		{
			return;
		}

		SwapItems(parent, index, other);
		SelectItem(item);
	}

	/// <summary>
	/// Exchanges the children <paramref name="item1Index"/> and <paramref name="item2Index"/> of
	/// <paramref name="parent"/> and raises <see cref="SwapItemsEvent"/>.
	/// </summary>
	public void SwapItems(IItemComposite parent, int item1Index, int item2Index)
	{
		if (parent == null || item1Index == item2Index)
		{
			return;
		}

		var children = parent.Children;
		var first = Math.Min(item1Index, item2Index);
		var second = Math.Max(item1Index, item2Index);
		var firstItem = children[first];
		var secondItem = children[second];
		children.BeginUpdate();
		try
		{
			children.Remove(secondItem);
			children.Remove(firstItem);
			children.Insert(first, secondItem);
			children.Insert(second, firstItem);
		}
		finally
		{
			children.EndUpdate();
		}

		SwapItemsEvent?.Invoke(this, new SwapItemsEventArgs(parent, item1Index, item2Index));
	}

	#endregion

	#region Mouse, keyboard, menu

	private void TreeViewMouseDoubleClick(object sender, MouseButtonEventArgs e)
	{
		if (!(NodeAt(e.OriginalSource as DependencyObject) is ItemViewModel node))
		{
			return;
		}

		if (!ExpandOnDoubleClick)
		{
			// The tree view toggles the node on a double click; this puts it back.
			node.IsExpanded = !node.IsExpanded;
		}

		DblClick?.Invoke(this, EventArgs.Empty);
	}

	private void TreeViewPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
	{
		_dragStart = e.GetPosition(this);
		_dragNode = NodeAt(e.OriginalSource as DependencyObject);
		if (_dragNode != null)
		{
			ItemClick?.Invoke(this, EventArgs.Empty);
		}
	}

	private void TreeViewPreviewMouseMove(object sender, MouseEventArgs e)
	{
		// A drag starts only from an item, not from the scroll bars or the empty space.
		if (!AllowDragAndDrop || IsReadOnly || e.LeftButton != MouseButtonState.Pressed || _dragNode == null)
		{
			return;
		}

		var offset = e.GetPosition(this) - _dragStart;
		if (Math.Abs(offset.X) < SystemParameters.MinimumHorizontalDragDistance && Math.Abs(offset.Y) < SystemParameters.MinimumVerticalDragDistance)
		{
			return;
		}

		var dragged = DraggedItems();
		_dragNode = null;
		if (dragged.Length == 0)
		{
			return;
		}

		_treeView.AllowDrop = true;
		DragDrop.DoDragDrop(_treeView, new System.Windows.DataObject(typeof(IItem[]), dragged), DragDropEffects.Move);
	}

	/// <summary>
	/// The items a drag from <see cref="_dragNode"/> carries: the selected items with
	/// <see cref="DragsSelectedRows"/>, else the item of the node (a folder carries nothing).
	/// </summary>
	private IItem[] DraggedItems()
	{
		if (DragsSelectedRows)
		{
			return SelectedItems;
		}

		return _dragNode?.Item == null ? new IItem[0] : new[] { _dragNode.Item };
	}

	private void TreeViewDragOver(object sender, DragEventArgs e)
	{
		e.Effects = CanDropHere(e, out _, out _) ? DragDropEffects.Move : DragDropEffects.None;
		e.Handled = true;
	}

	/// <summary>
	/// Whether the items of a drag may be dropped where the mouse is: tree items are dragged, none
	/// of them is the target, and no <see cref="DragOverItem"/> handler refuses.
	/// </summary>
	private bool CanDropHere(DragEventArgs e, out IItem[] items, out IItem target)
	{
		target = null;
		items = AllowDragAndDrop ? e.Data.GetData(typeof(IItem[])) as IItem[] : null;
		if (items == null)
		{
			return false;
		}

		target = NodeAt(e.OriginalSource as DependencyObject)?.Item;
		// An item is not dropped on itself.
		if (target != null && items.Contains(target))
		{
			return false;
		}

		var handler = DragOverItem;
		if (handler == null)
		{
			return true;
		}

		var args = new DragOverItemEventArgs(target, items);
		handler(this, args);
		return args.CanDrop;
	}

	private void TreeViewDrop(object sender, DragEventArgs e)
	{
		if (!CanDropHere(e, out var items, out var target))
		{
			return;
		}

		DragAndDrop?.Invoke(this, new DragAndDropEventArgs(target, items));
	}

	private void TreeViewKeyDown(object sender, KeyEventArgs e)
	{
		if (e.Key == Key.F2 && EditTextOnF2 && !IsReadOnly && SelectedItem != null)
		{
			EditSelectedText();
			e.Handled = true;
		}

		TreeKeyDown?.Invoke(this, e);
	}

	/// <summary>
	/// Asks for a new text of the selected item in a small window.
	/// </summary>
	private void EditSelectedText()
	{
		var node = _selected.FirstOrDefault(selected => selected.Item != null);
		if (node == null)
		{
			return;
		}

		var textBox = new TextBox { Text = node.Text, Margin = new Thickness(8), MinWidth = 240 };
		var window = new Window
		{
			Title = node.Text,
			Content = textBox,
			SizeToContent = SizeToContent.WidthAndHeight,
			WindowStartupLocation = WindowStartupLocation.CenterOwner,
			Owner = Window.GetWindow(this),
			ResizeMode = ResizeMode.NoResize,
			ShowInTaskbar = false
		};
		textBox.KeyDown += (sender, e) =>
		{
			if (e.Key == Key.Enter)
			{
				window.DialogResult = true;
			}
			else if (e.Key == Key.Escape)
			{
				window.DialogResult = false;
			}
		};
		window.Loaded += (sender, e) =>
		{
			textBox.Focus();
			textBox.SelectAll();
		};
		if (window.ShowDialog() == true)
		{
			node.Text = textBox.Text;
		}
	}

	private void TreeViewContextMenuOpening(object sender, ContextMenuEventArgs e)
	{
		var menu = _treeView.ContextMenu;
		menu.Items.Clear();
		var items = SelectedItems.ToList();
		var commands = ContextMenuManager != null
			? ContextMenuManager.GetMenuItems(IsReadOnly, items)
			: _selected.FirstOrDefault()?.GetMenuItems(IsReadOnly, items) ?? new List<ContextMenuCommandItem>();
		foreach (var command in commands)
		{
			var control = MenuConverter.CreateMenuItem(command, items, this);
			if (control != null)
			{
				menu.Items.Add(control);
			}
		}

		if (menu.Items.Count == 0)
		{
			e.Handled = true;
		}
	}

	#endregion

	#region Helpers

	/// <summary>
	/// Tells <see cref="AfterCheck"/> handlers that a check box of the tree was set.
	/// </summary>
	internal void OnAfterCheck() => AfterCheck?.Invoke(this, EventArgs.Empty);

	private void OnItemsChanged() => ItemsChanged?.Invoke(this, new RoutedEventArgs());

	private void RefreshVisibility()
	{
		foreach (var node in _data)
		{
			node.RefreshVisibility();
		}
	}

	private void ForEachNode(Action<ItemViewModel> action)
	{
		var stack = new Stack<ItemViewModel>(_data.Reverse());
		while (stack.Count > 0)
		{
			var node = stack.Pop();
			action(node);
			foreach (var child in node.Children.Reverse())
			{
				stack.Push(child);
			}
		}
	}

	private ItemViewModel FindNode(Func<ItemViewModel, bool> predicate)
	{
		ItemViewModel found = null;
		ForEachNode(node =>
		{
			if (found == null && predicate(node))
			{
				found = node;
			}
		});
		return found;
	}

	private static string GetPath(ItemViewModel node)
	{
		var parts = new List<string>();
		for (var current = node; current != null; current = current.ParentViewModel)
		{
			parts.Add(current.Text ?? string.Empty);
		}

		parts.Reverse();
		return string.Join(PathSeparator.ToString(), parts);
	}

	private ItemViewModel FindNodeByPath(string path)
	{
		return string.IsNullOrEmpty(path) ? null : FindNode(node => GetPath(node) == path);
	}

	/// <summary>
	/// The node of the sort table that stands for <paramref name="node"/>: found by the texts of
	/// the item nodes from the root.
	/// </summary>
	private ISortTableItem FindSortNode(ItemViewModel node)
	{
		if (_sortTable == null)
		{
			return null;
		}

		var texts = new List<string>();
		for (var current = node; current != null; current = current.ParentViewModel)
		{
			if (current.Item != null)
			{
				texts.Add(current.Text);
			}
		}

		texts.Reverse();
		if (texts.Count == 0 || texts[0] != _sortTable.Text)
		{
			// The sort table may also stand for the level of the roots.
			var child = _sortTable.GetChild(texts.FirstOrDefault());
			if (child == null)
			{
				return null;
			}

			return Descend(child, texts.Skip(1));
		}

		return Descend(_sortTable, texts.Skip(1));
	}

	private static ISortTableItem Descend(ISortTableItem sortNode, IEnumerable<string> texts)
	{
		foreach (var text in texts)
		{
			sortNode = sortNode?.GetChild(text);
		}

		return sortNode;
	}

	private static ItemViewModel NodeAt(DependencyObject element)
	{
		while (element != null && !(element is TreeViewItem))
		{
			element = System.Windows.Media.VisualTreeHelper.GetParent(element);
		}

		return (element as TreeViewItem)?.DataContext as ItemViewModel;
	}

	private static DataTemplate CreateItemTemplate()
	{
		const string template =
			"<HierarchicalDataTemplate xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' ItemsSource='{Binding Children}'>" +
			"<StackPanel Orientation='Horizontal' Opacity='{Binding Opacity}' ToolTip='{Binding ToolTip}'>" +
			"<CheckBox IsChecked='{Binding IsChecked}' VerticalAlignment='Center' Margin='0,0,3,0'>" +
			"<CheckBox.Style><Style TargetType='CheckBox'><Style.Triggers>" +
			"<DataTrigger Binding='{Binding IsCheckable}' Value='False'><Setter Property='Visibility' Value='Collapsed'/></DataTrigger>" +
			"</Style.Triggers></Style></CheckBox.Style></CheckBox>" +
			"<ItemsControl ItemsSource='{Binding Images}' VerticalAlignment='Center'>" +
			"<ItemsControl.ItemsPanel><ItemsPanelTemplate><StackPanel Orientation='Horizontal'/></ItemsPanelTemplate></ItemsControl.ItemsPanel>" +
			"<ItemsControl.ItemTemplate><DataTemplate><Image Source='{Binding}' Width='16' Height='16' Margin='0,0,2,0'/></DataTemplate></ItemsControl.ItemTemplate>" +
			"</ItemsControl>" +
			"<TextBlock Text='{Binding Text}' VerticalAlignment='Center'><TextBlock.Foreground><SolidColorBrush Color='{Binding TextColor}'/></TextBlock.Foreground></TextBlock>" +
			"</StackPanel></HierarchicalDataTemplate>";
		return (DataTemplate)XamlReader.Parse(template);
	}

	private static Style CreateItemContainerStyle()
	{
		var style = new Style(typeof(TreeViewItem));
		style.Setters.Add(new Setter(TreeViewItem.IsExpandedProperty, new System.Windows.Data.Binding(nameof(ItemViewModel.IsExpanded)) { Mode = System.Windows.Data.BindingMode.TwoWay }));
		var visibility = new System.Windows.Data.Binding(nameof(ItemViewModel.IsShow)) { Converter = new BooleanToVisibilityConverter() };
		style.Setters.Add(new Setter(VisibilityProperty, visibility));
		return style;
	}

	/// <summary>
	/// Orders the nodes of one level as the sort table lists their texts; nodes the table does not
	/// list come after, by text.
	/// </summary>
	private sealed class SortTableComparer : IComparer<ItemViewModel>
	{
		private readonly TreeControl _owner;

		public SortTableComparer(TreeControl owner)
		{
			_owner = owner;
		}

		public int Compare(ItemViewModel x, ItemViewModel y)
		{
			if (ReferenceEquals(x, y))
			{
				return 0;
			}

			if (x == null || y == null)
			{
				return x == null ? -1 : 1;
			}

			var parentNode = x.ParentViewModel ?? y.ParentViewModel;
			var sortNode = parentNode == null ? _owner._sortTable : _owner.FindSortNode(parentNode);
			var xIndex = sortNode?.IndexOf(x.Text) ?? -1;
			var yIndex = sortNode?.IndexOf(y.Text) ?? -1;
			if (xIndex >= 0 && yIndex >= 0)
			{
				return xIndex.CompareTo(yIndex);
			}

			if (xIndex >= 0 || yIndex >= 0)
			{
				return xIndex >= 0 ? -1 : 1;
			}

			return string.Compare(x.Text, y.Text, StringComparison.CurrentCulture);
		}
	}

	#endregion
}
