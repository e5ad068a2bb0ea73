/*
 * Shows a database tree for one selected data source by wrapping an inner tree control, to which
 * most properties and events are forwarded. The DataSources and DataSource dependency properties
 * keep the selected source inside the list: their change callbacks fall back to the first entry or
 * clear the tree, then raise SelectedDataSourceChanged. The Up and Down buttons reorder a single
 * selected data object, and the swap handler saves the new order on the parent typed source. The
 * Delete key removes the selected data objects after confirmation. A visibility filter hides
 * imported objects and typed sources that fall outside Types.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Prisarix.Data.DataBaseMager;
using Prisarix.Kit.ContextMenu;
using Prisarix.Platform.FormExtension;
using Prisarix.Reflection;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Studio.WPF.TreeControl;
using Prisarix.Studio.WPF.TreeControl.ViewModel;
using Prisarix.Utils;
using TreeControl = Prisarix.Studio.WPF.TreeControl.TreeControl;

namespace Prisarix.Data.Forms.WPF;

/// <summary>Interaction logic for DataBaseTreeControl.xaml</summary>
public sealed partial class DataBaseTreeControl
{
	/// <summary>
	/// A new list triggers DataSourcesChangedCallback, which reloads SortTable and moves DataSource
	/// back into the list.
	/// </summary>
	public static readonly DependencyProperty DataSourcesProperty =
		DependencyProperty.Register("DataSources", typeof (ObservableCollection<IDataBaseInfo>),
			typeof (DataBaseTreeControl), new PropertyMetadata(null, DataSourcesChangedCallback));

	/// <summary>
	/// Invalid values are redirected by DataSourceChangedCallback to the first list entry.
	/// </summary>
	public static readonly DependencyProperty DataSourceProperty = DependencyProperty.Register("DataSource",
		typeof (IDataBaseInfo), typeof (DataBaseTreeControl), new PropertyMetadata(null, DataSourceChangedCallback));

	private readonly IGlbDbLoader _glbDbLoader;
	private readonly IDialogStack _dialogStack;
	private readonly IDataBaseManager _dataBaseManager;

	/// <summary>
	/// These accessors throw instead of returning null, so they only work after InitializeComponent
	/// has set the named XAML fields.
	/// </summary>
	private Button UpButton => _upButton ?? throw new NullReferenceException();
	private Button DownButton => _downButton ?? throw new NullReferenceException();
	private Button DbSettingsBtn => _dbSettingsBtn ?? throw new NullReferenceException();
	private Prisarix.Studio.WPF.TreeControl.TreeControl TreeControlInner => _treeControl ?? throw new NullReferenceException();
	public IContextMenuManager TreeContextMenuManager { set => TreeControlInner.ContextMenuManager = value; }

	public DataBaseTreeControl() : this(false)
	{
	}

	private DataBaseTreeControl(bool showSearch)
	{
		ShowSearch = showSearch;

		_glbDbLoader = CwPlatform.ResolveNotNull<IGlbDbLoader>();
		_dialogStack = CwPlatform.ResolveNotNull<IDialogStack>();
		_dataBaseManager = CwPlatform.ResolveNotNull<IDataBaseManager>();
		// This must run before the subscriptions below, because TreeControlInner throws until the
		// named parts exist.
		InitializeComponent();

		// This is the default filter; assigning VisibilityFilter later replaces it entirely.
		VisibilityFilter = DbVisibilityFilter;

		TreeControlInner.SwapItemsEvent += OnSwapItems;
		// TreeKeyDown forwards to the inner tree, so the Delete handler is attached to the inner
		// control.
		TreeKeyDown += DataBaseTreeControlTreeKeyDown;
		TreeControlInner.SelectionChanged += TreeControlSelectionChanged;
		// The buttons start disabled until a selection that passes CanMoveCurrent arrives.
		UpButton.IsEnabled = DownButton.IsEnabled = false;
	}

	public event SearchPropertyChangedEventHandler? SearchPropertyChanged;
	public event SearchFocusChangedEventHandler? SearchFocusChanged;

	public bool ShowSearch { get; set; }

	public SynchronizationState SyncState => _glbDbLoader.SyncState;

	public Studio.Forms.ITreeControl TreeControl => _treeControl ?? throw new NullReferenceException();

	private void TreeControlSelectionChanged(object sender, EventArgs e)
	{
		// Both buttons are enabled or disabled together, with no check of whether the item is
		// already first or last.
		if (!CanMoveCurrent())
		{
			UpButton.IsEnabled = DownButton.IsEnabled = false;
			return;
		}
		UpButton.IsEnabled = DownButton.IsEnabled = true;
	}

	/// <summary>
	/// The reorder is saved by exchanging the OrderNumber values of the two swapped objects. For
	/// example, indexes 2 and 3 with order numbers 5 and 7 end up as 7 and 5, and AcceptChanges
	/// then commits them. If the parent is not a typed source, nothing is saved.
	/// </summary>
	private static void OnSwapItems(object sender, TreeControl.SwapItemsEventArgs e)
	{
		var parent = e?.Parent as IDataTypedSource;
		if (parent == null) return;

		var item1OrderNumber = parent.DataObjects[e.Item1Index].OrderNumber;
		var item2OrderNumber = parent.DataObjects[e.Item2Index].OrderNumber;

		parent.DataObjects[e.Item1Index].OrderNumber = item2OrderNumber;
		parent.DataObjects[e.Item2Index].OrderNumber = item1OrderNumber;

		parent.AcceptChanges();
	}

	public void ResetSelection()
	{
		// A typed IItem local makes the call bind to the SelectItem overload that takes IItem.
		IItem? item = null;
		TreeControlInner.SelectItem(item);
	}

	public bool IsReadOnly
	{
		get => TreeControlInner.IsReadOnly;
		set => TreeControlInner.IsReadOnly = value;
	}

	/// <summary>
	/// The getter reads IsVisible, which is also false while the control itself is hidden, so it
	/// can differ from the last value set.
	/// </summary>
	public bool ShowDbSettingsButton { get => DbSettingsBtn.IsVisible; set => DbSettingsBtn.Visibility = value ? Visibility.Visible : Visibility.Collapsed; }

	private void ShowDbSettings(object sender, EventArgs e)
	{
		// The directory destination is saved no matter how the form was closed, because no dialog
		// result is checked.
		new DataBaseSettingsForm().ShowDialogOnOwner(_dialogStack);
		_dataBaseManager.SaveDbDirDestination();
	}

	public Predicate<IItem>? VisibilityFilter
	{
		get => TreeControlInner.VisibilityFilter;
		set => TreeControlInner.VisibilityFilter = value;
	}

	public Predicate<IItem>? Filter
	{
		get => TreeControlInner.Filter;
		set => TreeControlInner.Filter = value;
	}

	public event KeyEventHandler? TreeKeyDown
	{
		add => TreeControlInner.TreeKeyDown += value;
		remove => TreeControlInner.TreeKeyDown -= value;
	}

	public event EventHandler<EventArgs>? SelectionChanged
	{
		add => TreeControlInner.SelectionChanged += value;
		remove => TreeControlInner.SelectionChanged -= value;
	}
	/// <summary>
	/// The default value is not applied to the tree until TreeState is assigned, because only the
	/// setter calls OnSetTreeState.
	/// </summary>
	private TreeState _treeState = TreeState.PreserveCategory;

	public TreeState TreeState
	{
		get => _treeState;
		set
		{
			_treeState = value;
			OnSetTreeState();
		}
	}

	/// <summary>
	/// A null or empty array means typed sources are filtered only by their own IsVisible flag.
	/// </summary>
	public IItemType[] Types { get; set; }

	private void UpButtonClick(object sender, EventArgs e)
	{
		if (!CanMoveCurrent())
		{
			return;
		}

		_treeControl?.MoveUpSelectedItem();
	}

	private bool CanMoveCurrent()
	{
		// Moving is allowed only for exactly one selected item that is an IDataObject, so
		// categories, sources and multiple selections are rejected.
		if (SelectedItems.Length != 1)
		{
			return false;
		}
		if (SelectedItems[0] as IDataObject == null)
		{
			return false;
		}

		return true;
	}

	private void DownButtonClick(object sender, EventArgs e)
	{
		if (!CanMoveCurrent())
		{
			return;
		}

		_treeControl?.MoveDownSelectedItem();
	}

	private void DataBaseTreeControlTreeKeyDown(object sender, KeyEventArgs e)
	{
		if (e?.Key == Key.Delete)
		{
			// All selected data objects are removed through the typed source of the first
			// selection. Selected items that are not data objects are dropped by OfType.
			// Afterwards the selection change is raised again and the property grid is refreshed.
			if (SelectedItems.Length > 0 && SelectedItems[0] is IDataObject item)
			{
				var items = SelectedItems.OfType<IDataObject>().ToList();
				item.DataTypedSource.RemoveDataObjectsWithConfirmation(items);
				_treeControl?.OnSelectionChanged();
				
				PropertyGrid?.RefreshPropertyGrid();
			}
		}
	}

	public IItem[] SelectedItems => TreeControlInner.SelectedItems;

	public ISortTableItem SortTable
	{
		get => TreeControlInner.SortTable;
		set => TreeControlInner.SortTable = value;
	}

	internal void BuildSortTable(DbSortTableItem sortTableItem)
	{
		// The tree is expanded the same way as PreserveCategory before walking it. Root nodes
		// themselves are not added; only their descendants are.
		ExpandTable();
		
		foreach (var node in TreeControlInner.Nodes)
		{
			BuildSortTable(node.Children, sortTableItem);
		}
	}

	/// <summary>
	/// Each node starts as a category entry. It becomes a typed-source entry for IDataTypedSource
	/// and a plain entry for IDataSource, and IDataSource wins if both apply. For example, a
	/// category holding a visible typed source yields a category entry with one typed-source child.
	/// Recursion stops at typed sources. A hidden node is not attached, but it is still walked, so
	/// its descendants go under the detached entry.
	/// </summary>
	private void BuildSortTable(IEnumerable<ItemViewModel> collection, DbSortTableItem curSortTableItem)
	{
		foreach (var item in collection)
		{
			ItemViewModel model = item as ItemViewModel;
			if (model != null)
			{
				DbSortTableItem newItem = new DbSortTableItemCategory();
				if (model.Item is IDataTypedSource) newItem = new DbSortTableItemTypedSource();
				if (model.Item is IDataSource) newItem = new DbSortTableItem();
				newItem.Text = newItem.Name = model.Text;
				if(model.IsVisible) curSortTableItem.Children.Add(newItem);
				if(!(model.Item is IDataTypedSource)) BuildSortTable(item.Children, newItem);
			}
		}
	}

	private void ExpandTable()
	{

		// The filter lets every node except typed sources expand, and ExpandAll then applies it.
		SetExpandFilter(IsExpand);
		ExpandAll();
			
	}

	private void SetExpandFilter(Predicate<IItem>? value)
	{
		TreeControlInner.ExpandFilter = value;
	}

	private void ExpandAll()
	{
		_treeControl?.ExpandAll();
	}

	private void OnSetTreeState()
	{
		switch (this.TreeState)
		{
			case TreeState.NoExpand:
				CollapseAll();
				break;
			case TreeState.PreserveCategory:
				ExpandTable();
				break;
			case TreeState.Expand:
				ExpandAll();
				break;
			// An unknown state leaves the expansion unchanged.
			default:
				
				break;
		}
	}

	private void CollapseAll()
	{
		_treeControl?.CollapseAll();
	}

	public void UpdateSelection(IItem item)
	{
		_treeControl?.UpdateSelection(item);
	}

	private bool DbVisibilityFilter(IItem item)
	{
		// Imported data objects are hidden. A domain whose assembly is hidden stays visible only
		// while it has data sources. For example, with Types = [A], a typed source of type B is
		// hidden even if it is marked visible.
		if (item is IDataObject { InImport: true })
		{
			return false;
		}
		if (item is IDataDomain { DataAssembly: { IsVisible: false } } dataDomain)
		{
			return dataDomain.DataSources.Count > 0;
		}
		if (item is IDataTypedSource dataTypedSource)
		{
			if (Types == null || Types.Length == 0) return dataTypedSource.IsVisible;
			return Types.Any(type => dataTypedSource.DataType == type) && dataTypedSource.DataType.IsVisible;
		}

		return true;
	}

	private bool IsExpand(IItem item)
	{
		// PreserveCategory therefore opens categories down to the typed sources and leaves their
		// contents collapsed.
		return !(item is IDataTypedSource);
	}

	public event EventHandler DblClick
	{
		add => TreeControlInner.DblClick += value;
		remove => TreeControlInner.DblClick -= value;
	}

	private void ClearTree()
	{
		_treeControl?.ClearTree();
	}

	public void BeginUpdate()
	{
		_treeControl?.BeginUpdate();
	}

	public void EndUpdate()
	{
		_treeControl?.EndUpdate();
	}

	public IPropertyGridControl PropertyGrid
	{
		get => TreeControlInner.PropertyGrid;
		set => TreeControlInner.PropertyGrid = value;
	}

	private static void DataSourcesChangedCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
	{
		// A null or non-collection value is ignored, so the previous SortTable stays. Otherwise
		// the sort table comes from the manager's sorter. Assigning DataSource here re-enters
		// DataSourceChangedCallback, and FirstOrDefault gives null for an empty list.
		if (!(dependencyObject is DataBaseTreeControl treeControl)) return;

		if (!(dependencyPropertyChangedEventArgs.NewValue is ObservableCollection<IDataBaseInfo> dataSources)) return;
		var dataBaseManager = CwPlatform.ResolveNotNull<IDataBaseManager>();
		treeControl.SortTable = dataBaseManager.DbSorter.SortTable;

		if (!dataSources.Contains(treeControl.DataSource))
		{
			treeControl.DataSource = dataSources.FirstOrDefault();
		}
	}

	/// <summary>
	/// Список источников данных.
	/// </summary>
	public ObservableCollection<IDataBaseInfo> DataSources
	{
		get => (ObservableCollection<IDataBaseInfo>) GetValue(DataSourcesProperty);
		set => SetValue(DataSourcesProperty, value);
	}

	public event RoutedEventHandler ItemsChanged
	{
		add => TreeControlInner.ItemsChanged += value;
		remove => TreeControlInner.ItemsChanged -= value;
	}

	public event EventHandler? SelectedDataSourceChanged;

	private void OnSelectedDataSourceChanged(EventArgs e)
	{
		SelectedDataSourceChanged?.Invoke(this, e);
	}

	/// <summary>
	/// Выбранный источник данных.
	/// </summary>
	public IDataBaseInfo DataSource
	{
		get => (IDataBaseInfo) GetValue(DataSourceProperty);
		set => SetValue(DataSourceProperty, value);
	}

	private static void DataSourceChangedCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
	{
		if (!(dependencyObject is DataBaseTreeControl treeControl)) return;
		// With no list, the change is accepted silently and no event is raised.
		if (treeControl.DataSources == null) return;
		// For a null or unlisted value, assigning the first entry re-enters this callback, which
		// raises the event for that entry. The outer call then raises it again below, so a
		// redirect produces two events. An empty list clears the tree instead.
		if (!(dependencyPropertyChangedEventArgs.NewValue is IDataBaseInfo dataSource) ||
		    !treeControl.DataSources.Contains(dataSource))
		{
			if (treeControl.DataSources.Count > 0)
			{
				treeControl.DataSource = treeControl.DataSources[0];
			}
			else
			{
				treeControl.ClearTree();
			}
		}

		treeControl.OnSelectedDataSourceChanged(EventArgs.Empty);
	}

	public void SelectItem(IItem item)
	{
		_treeControl?.SelectItem(item);
	}

	public void SelectFirst(Type? type)
	{
		_treeControl?.SelectFirst(type);
	}

	private void ButtonIsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
	{
		// A disabled button is drawn at half opacity.
		if (sender is Button button)
			button.Opacity = button.IsEnabled ? 1 : 0.5;
	}

	public void OnFilterChanged(bool deepRefresh)
	{
		_treeControl?.OnFilterChanged(deepRefresh);
	}

	public IEnumerable<T> GetItemsInSelected<T>() where T : class, IItem
	{
		return TreeControlInner.GetItemsInSelected<T>(true);
	}

	/// <summary>
	/// Pushes the combo box's SelectedItem into its bound source. This is called on Enter, Right
	/// arrow and drop-down close.
	/// </summary>
	private static void UpdateComboboxSelectedDataSource(object sender)
	{
		if (sender is ComboBox comboBox)
			comboBox.GetBindingExpression(Selector.SelectedItemProperty).UpdateSource();
	}

	private void UIElement_OnKeyDown(object sender, KeyEventArgs e)
	{
		if (e?.Key is Key.Enter or Key.Right)
		{
			UpdateComboboxSelectedDataSource(sender);
		}
	}

	private void ComboBox_OnDropDownClosed(object sender, EventArgs e)
	{
		UpdateComboboxSelectedDataSource(sender);
	}

	private void ComboBox_OnDropDownOpened(object sender, EventArgs e)
	{
		// The database list is refreshed first, and then the bound selection is re-read into the
		// combo box so its display matches the source after the refresh.
		_glbDbLoader.RefreshDataBaseList();
		(sender as ComboBox)?.GetBindingExpression(Selector.SelectedItemProperty)?.UpdateTarget();
	}

	private void FrameworkElement_OnLoaded(object sender, RoutedEventArgs e)
	{
		if (!(sender is ToolBar toolBar))
		{
			return;
		}
		// Template parts are found by name. The overflow area is hidden and the main border's
		// margin is zeroed, and any missing part is skipped.
		if (toolBar.Template?.FindName("OverflowGrid", toolBar) is FrameworkElement grid)
		{
			grid.Visibility = Visibility.Collapsed;
		}
		if (toolBar.Template?.FindName("MainPanelBorder", toolBar) is FrameworkElement border)
		{
			border.Margin = new Thickness();
		}
	}

	private void FilterButtonClick(object sender, EventArgs e)
	{
		// The tree is not filtered here; subscribers get the text, which is empty when the text
		// box is absent.
		string text = _filterTextBox?.Text ?? string.Empty;
		SearchPropertyChanged?.Invoke(sender, new SearchPropertyChangedEventArgs(text));
	}

	private void FilterTextBox_OnKeyDown(object sender, KeyEventArgs e)
	{
		if (e != null && e.Key == Key.Enter) FilterButtonClick(sender, e);
	}

	private void FilterTextBox_OnGotFocus(object sender, RoutedEventArgs e)
	{
		// Focus entering and leaving the filter box is reported as true and false respectively.
		SearchFocusChanged?.Invoke(sender, new SearchFocusChangedEventArgs(true));
	}

	private void FilterTextBox_OnLostFocus(object sender, RoutedEventArgs e)
	{
		SearchFocusChanged?.Invoke(sender, new SearchFocusChangedEventArgs(false));
	}
}
