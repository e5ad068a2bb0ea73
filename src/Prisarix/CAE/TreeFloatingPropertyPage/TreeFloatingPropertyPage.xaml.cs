/*
 * A floating WPF window that shows a tree of items beside a property grid and keeps both in step
 * with the view model's SelectedItem. Selecting in the tree writes to the view model, and the view
 * model's change notification then drives both the tree and the grid, so every way of selecting
 * ends in one handler. A button lets the user pick objects in the CAD drawing until one maps to a
 * tree item. A double-click stores a show-on-plan action on the view model and interrupts CAD user
 * input. Several handlers hand focus back to the CAD window.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Localization;
using Prisarix.CAE.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Platform.UI;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using ToolBar = System.Windows.Controls.ToolBar;

namespace Prisarix.CAE.TreeFloatingPropertyPage;

public sealed partial class TreeFloatingPropertyPage : Window, INotifyPropertyChanged
{
	/// <summary>
	/// Set around the blocking SelectWo call, so a second button click while a pick is pending
	/// returns at once instead of starting a nested pick.
	/// </summary>
	private bool _isSelectInProgress;

	private readonly IEngProjectService _engProjectService;
	private readonly IScaledSelectionService _scaledSelectionService;
	private readonly IAcadHighlightManager _acadHighlightManager;
	private readonly ICwCadSelectionManager _cwCadSelectionManager;

	public TreeFloatingPropertyPage()
		: this(null, string.Empty)
	{
	}

	/// <summary>
	/// Services are resolved before InitializeComponent. With a null model the window only sets its
	/// title and wires no tree, grid or view-model events.
	/// </summary>
	public TreeFloatingPropertyPage(TreeFloatingPropertyPageViewModel model, string title)
	{
		_engProjectService = CwPlatform.ResolveNotNull<IEngProjectService>();
		_scaledSelectionService = CwPlatform.ResolveNotNull<IScaledSelectionService>();
		_acadHighlightManager = CwPlatform.ResolveNotNull<IAcadHighlightManager>();
		_cwCadSelectionManager = CwPlatform.ResolveNotNull<ICwCadSelectionManager>();

		ViewModel = model;

		InitializeComponent();

		Title = title;

		if (ViewModel == null) return;

		foreach (var item in ViewModel.Items)
			TreeControl.AddRoot(item);

		TreeControl.ExpandAll();

		PropertyGrid.ParentForm = this;

		// Subscribing before assigning the first root lets that assignment fill both the tree
		// selection and the property grid when the window opens. The model must have at least one
		// root, since First throws on an empty sequence.
		ViewModel.PropertyChanged += OnViewModelPropertyChanged;
		ViewModel.SelectedItem = ViewModel.Items.First();
	}

	public TreeFloatingPropertyPageViewModel ViewModel { get; set; }

	private Prisarix.Studio.WPF.TreeControl.TreeControl TreeControl => _treeControl ?? throw new NullReferenceException();
	private Prisarix.Studio.WPF.PropertyGrid.PropertyGridView PropertyGrid => _propertyGrid ?? throw new NullReferenceException();

	private void DragMove(object sender, MouseButtonEventArgs e)
	{
		DragMove();
	}

	private void OnViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
	{
		if (e.PropertyName != nameof(TreeFloatingPropertyPageViewModel.SelectedItem))
			return;

		TreeControl.SelectItem(ViewModel.SelectedItem);
		PropertyGrid.Select(ViewModel.SelectedItem);
	}

	private void OnTreeControlSelectionChanged(object sender, EventArgs e)
	{
		if (!TreeControl.SelectedItems.Any())
			return;

		// Only the first selected tree item is used. A selected object that is not an Item is
		// passed on as null.
		var item = TreeControl.SelectedItems.First() as Item;
		ViewModel.SelectedItem = item;
	}

	private void OnSelectFromPlanButtonClick(object sender, RoutedEventArgs e)
	{
		if (_isSelectInProgress)
			return;

		CadWindowHelper.ActivateCadWindow(_engProjectService);

		bool success;
		// Each pass asks the user to pick one object. A null id ends the method. An object missing
		// from the view model's lookup prints a message to the CAD console and asks again.
		do
		{
			_isSelectInProgress = true;
			var selectedId = _scaledSelectionService.SelectWo("\n" + CadToolwareLocalizationDictionary.ВыберитеОбъект.GetLocalizedString());
			_isSelectInProgress = false;

			if (selectedId.IsNull)
				return;

			success = ViewModel.SelectItemById(selectedId);

			if (!success)
				_acadHighlightManager.AcadConsolePrint(CaeProjectLocalizationDictionary.ВыбранНеподходящийОбъект.GetLocalizedString());
		}
		while (!success);
	}

	private void OnTreeItemDoubleClick(object sender, EventArgs e)
	{
		// The handler does not show the item itself. It stores ShowOnPlan as the view model's
		// action and breaks the pending CAD input; ProcessAction on the view model later runs that
		// action with the current SelectedItem.
		ViewModel.IsAction = true;
		ViewModel.Action = ShowOnPlan;
		_cwCadSelectionManager.BreakUserInput();

		CadWindowHelper.ActivateCadWindow(_engProjectService);
	}

	/// <summary>
	/// Items that are not TreeFloatingPpItem are ignored.
	/// </summary>
	private void ShowOnPlan(object obj)
	{
		(obj as TreeFloatingPpItem)?.ShowOnPlan();
	}

	#region INotifyPropertyChanged Members

	public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

	private void OnPropertyChanged(string propertyName)
	{
		PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
	}

	#endregion

	private void Window_StateChanged(object sender, EventArgs e)
	{
		// Every state change is reset to Normal, so the window cannot stay minimized or maximized.
		WindowState = WindowState.Normal;
	}

	private void OnMouseLeave(object sender, MouseEventArgs e)
	{
		// On leaving, the window's bindings are updated. Focus returns to the CAD window only if
		// this window is still active.
		if (sender is not Window wnd) return;

		FloatingWindowHelper.UpdateBindings(wnd);

		if (wnd.IsActive)
			CadWindowHelper.ActivateCadWindow(_engProjectService);
	}

	private void OnKeyDown(object sender, KeyEventArgs e)
	{
		// Enter breaks CAD input and focuses the CAD window like a double-click does, but sets no
		// action.
		if (e.Key == Key.Enter)
		{
			_cwCadSelectionManager.BreakUserInput();

			CadWindowHelper.ActivateCadWindow(_engProjectService);
		}
	}

	private void FrameworkElement_OnLoaded(object sender, RoutedEventArgs e)
	{
		// Looks up named parts of the toolbar's template, hides its overflow part and removes the
		// main panel's margin. Any part not found is left unchanged.
		if (sender is not ToolBar toolBar) return;

		if (toolBar.Template?.FindName("OverflowGrid", toolBar) is FrameworkElement overflowGrid)
			overflowGrid.Visibility = Visibility.Collapsed;

		if (toolBar.Template?.FindName("MainPanelBorder", toolBar) is FrameworkElement mainPanelBorder)
			mainPanelBorder.Margin = new Thickness(0);
	}
}
