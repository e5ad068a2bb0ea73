/*
 * Window code that shows a tree of checks, runs them through a check manager and lists the errors
 * of the selected check in a data grid. SetManager must be called first: it stores the manager and
 * the check list and fills the tree, and until then RunChecks does nothing. Selecting a tree node
 * tells the manager which check is selected, and UpdateView then refills the bound
 * CheckFormData.ErrorObjs from the manager's selected check. Routed commands act on the error rows
 * selected in the grid; ShowOnPlan records its choice in ResDlg and in the manager's
 * SelectedErrorObjs, then hides the window.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Prisarix.Acad;
using Prisarix.Extensions;
using Prisarix.Platform.UI;
using Prisarix.Studio.WPF.PropertyGrid;
using Prisarix.Studio.WPF.TreeControl;
using Prisarix.Studio.Forms;
using TreeControl = Prisarix.Studio.WPF.TreeControl.TreeControl;

namespace Prisarix.CAE.ChecksLib;

/// <summary>
/// Логика взаимодействия для CheckForm.xaml
/// </summary>
public sealed partial class CheckForm: INotifyPropertyChanged
{
    /// <summary>
    /// Set by SetManager and null until then; RunChecks and the tree selection handler both
    /// tolerate the null.
    /// </summary>
    private ICheckMgr _manager;

    private readonly IPropertyGridService _propertyGridService;
    private readonly ICommonSystemSettings _systemSettingsService;

    private IReadOnlyList<CaeBaseCheck> _checkList;
    /// <summary>
    /// When false, ShowOnPlan_CanExecute reports disabled and ShowOnPlanBtnClick returns without
    /// acting.
    /// </summary>
    private readonly bool                   _canShowOnPlan;

    /// <summary>
    /// Shared static command instances, each paired by name with an _Executed and a _CanExecute
    /// handler below.
    /// </summary>
    public static RoutedCommand ShowPropertiesCommand { get; } = new RoutedCommand();
    public static RoutedCommand ShowOnPlanCommand     { get; } = new RoutedCommand();
    public static RoutedCommand ShowInDbCommand       { get; } = new RoutedCommand();
    public static RoutedCommand RepairCommand         { get; } = new RoutedCommand();

    public CheckForm(IPropertyGridService propertyGridService, ICommonSystemSettings commonSystemSettings, bool isCanShowOnPlan = true)
    {
        Guard.ThrowIf.Argument.IsNull(commonSystemSettings, nameof(commonSystemSettings));
        Guard.ThrowIf.Argument.IsNull(propertyGridService, nameof(propertyGridService));

        _propertyGridService  = propertyGridService;
        _systemSettingsService  = commonSystemSettings;
        _canShowOnPlan = isCanShowOnPlan;
        InitializeComponent();
        // The checkbox starts from the persisted setting, and WindowClosed writes it back.
        _isAutomaticStart.IsChecked = _systemSettingsService.SystemSettings.IsAutomaticRunChecks;

        // One instance serves both as the binding source and as the list that UpdateView refills,
        // so the grid sees ErrorObjs changes without DataContext being reset.
        DataContext    = Data      = new CheckFormData();

        // Passes the Close button to EvviVelEscUnregistrator so the host's Esc handling is
        // unregistered for this window.
        EvviVelEscUnregistrator.UnregisterEscInEvviVel(CloseBtn);
    }

    private CheckFormData Data { get; }

    /// <summary>
    /// These accessors throw NullReferenceException instead of returning null; the CanExecute
    /// handlers read the fields directly, so a missing grid there only disables the command.
    /// </summary>
    private CheckBox IsAutomaticStart => _isAutomaticStart ?? throw new NullReferenceException();
    private TreeControl TreeControl => _treeControl ?? throw new NullReferenceException();
    private Button StartChecking => _startChecking ?? throw new NullReferenceException();
    private Button CloseBtn => _closeBtn ?? throw new NullReferenceException();
    private PropertyGridView PropertyGridControl => _propertyGridControl ?? throw new NullReferenceException();
    private DataGrid DataGrid => _dataGrid ?? throw new NullReferenceException();

    /// <summary>
    /// Only reruns the checks, and only when automatic start is ticked; an unticked or
    /// indeterminate box leaves the form unchanged.
    /// </summary>
    public void ClearForm()
    {
        if (IsAutomaticStart.IsChecked != null && IsAutomaticStart.IsChecked.Value)
            RunChecks();
    }

    /// <summary>
    /// Replaces the tree contents: each list item becomes a root node and the tree is fully
    /// expanded, while the list is kept for later RunChecks calls.
    /// </summary>
    public void SetManager(ICheckMgr manager, IReadOnlyList<CaeBaseCheck> checkList)
    {
        _manager      = manager;
        _checkList = checkList;
        TreeControl.ClearTree();
        foreach (var item in checkList)
            TreeControl.AddRoot(item);
        TreeControl.ExpandAll();
    }

    public void ExpandAll()
    {
        TreeControl.ExpandAll();
    }

    private void CloseBtnClick(object sender, EventArgs e) => Close();

    private void RunChecksClick(object sender, EventArgs e)
    {
        RunChecks();
    }

    /// <summary>
    /// Both buttons are disabled around the synchronous StartChecking call and re-enabled
    /// afterwards; UpdateView then shows the errors of the manager's currently selected check.
    /// </summary>
    private void RunChecks()
    {
        if (_checkList == null || _manager == null)
        {
            return;
        }

        StartChecking.IsEnabled = false;
        CloseBtn.IsEnabled = false;

        _manager.StartChecking(_checkList);
        StartChecking.IsEnabled = true;
        CloseBtn.IsEnabled      = true;
        UpdateView();
    }

    public enum Results
    {
        None       = 1,
        ShowOnPlan = 2,
    }

    /// <summary>
    /// Only ShowOnPlan_Executed sets ShowOnPlan, while UpdateView and WindowClosed reset the value
    /// to None.
    /// </summary>
    public Results ResDlg { get; private set; } = Results.None;

    private void TreeControlSelectedItemChanged(object sender, EventArgs e)
    {
        if (TreeControl.SelectedItems.Length == 0)
        {
            return;
        }

        // Only the first selected node is used, and a node that is not a CaeBaseCheck reaches the
        // manager as null.
        _manager?.CheckingSelected(TreeControl.SelectedItems[0] as CaeBaseCheck);
        PropertyGridControl.Select(TreeControl.SelectedItems[0]);

        // Обновляем вид
        UpdateView();
    }

    public event PropertyChangedEventHandler PropertyChanged;

    private void OnPropertyChanged(string propertyName)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    public void UpdateView()
    {
        // Any pending ShowOnPlan result is dropped whenever the view refreshes.
        ResDlg = Results.None;

        if (Data == null) return;
        // The error list is rebuilt from scratch, so it stays empty when no check is selected or
        // the selected check has no errors.
        Data.ErrorObjs.Clear();

        if (TreeControl.SelectedItems.Length != 0)
        {
            PropertyGridControl.Select(TreeControl.SelectedItems[0]);
        }

        if (_manager?.Selected is null || _manager.Selected.ErrorList.Count == 0) return;

        foreach (var item in _manager.Selected.ErrorList)
        {
            Data.ErrorObjs.Add(item);
        }
    }

    private void WindowClosed(object sender, EventArgs e)
    {
        // An indeterminate checkbox is saved as false.
        _systemSettingsService.SystemSettings.IsAutomaticRunChecks = IsAutomaticStart.IsChecked.GetValueOrDefault();
        _systemSettingsService.Save();
        ResDlg = Results.None;
    }

    private void ShowProperties_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        var errorObjs = DataGrid.SelectedItems.OfType<CaeCheckErrorObj>().ToArray();
        var objs = new List<IAcadObject>();
        // Each selected row can carry several CAD objects, and they are flattened into one list:
        // two rows with two objects each give four objects and the multi-object grid, one object
        // gives the single grid, and none does nothing.
        errorObjs.Select(t => t.ErrorObject).ForEach(t => objs.AddRange(t));
        if (objs.Count == 1)
        {
            _propertyGridService.ShowPropertyGrid(objs[0]);
            return;
        }

        if (objs.Count > 1)
            _propertyGridService.ShowPropertyGridMultyObj(objs.OfType<object>().ToArray());
    }

    private void ShowProperties_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = this._dataGrid?.SelectedItems is { Count: > 0 } && this.Data?.IsCadCheck == true;
    }

    private void ShowOnPlan_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        ResDlg = Results.ShowOnPlan;
                
            // The selected error rows are stored on the manager before hiding, so they stay
            // reachable after the window is gone.
            _manager.SelectedErrorObjs = DataGrid.SelectedItems.OfType<CaeCheckErrorObj>().ToList();
                
        // Hide keeps the window alive instead of closing it, so WindowClosed does not run here.
        Hide();
    }

    private void ShowOnPlan_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = this._dataGrid?.SelectedItems is { Count: > 0 } && this.Data?.IsCadCheck == true && _canShowOnPlan;
    }

    private void ShowInDb_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        // Only the first selected row is used; rows with no DataObjType or with a negative id are
        // ignored.
        var errorObj = DataGrid.SelectedItems.OfType<CaeCheckErrorObj>().FirstOrDefault();
        if (errorObj?.DataObjType == null) return;
        if (errorObj.DataBaseErrorObjectId < 0) return;
        Prisarix.Data.AddIn.GetActiveSource(errorObj.DataObjType)?.UserSelect(
            errorObj.DataObjType, errorObj.DataBaseErrorObjectId);
    }

    private void ShowInDb_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        // Enabled only when all selected rows share one database id: ids 5 and 5 give one distinct
        // value and enable it, ids 5 and 7 give two and disable it, and no rows give zero.
        e.CanExecute =
            this._dataGrid is { }
            && DataGrid.SelectedItems.OfType<CaeCheckErrorObj>().Select(t => t.DataBaseErrorObjectId).Distinct()
                .Count() == 1
            && this.Data?.IsDbCheck == true;
    }

    private void Repair_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        // The repair target is the first selected tree node, and the handler returns when that
        // node cannot auto-repair.
        if (TreeControl.SelectedItems[0] is not IAutoRepairCheck autoRepairCheck)
        {
            return;
        }

        var errorObjs = DataGrid.SelectedItems.OfType<CaeCheckErrorObj>();

        autoRepairCheck.AllAutoRepair(errorObjs);
        // After the repair, the node image and the error list are refreshed and focus returns to
        // the window.
        autoRepairCheck.UpdateImage();
        UpdateView();
        Focus();
    }

    private void Repair_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = this._dataGrid is { SelectedItems: { Count: > 0 } } && _manager?.Selected is IAutoRepairCheck;
    }

    private void ToolBar_OnLoaded(object sender, RoutedEventArgs e)
    {
        // Hides the toolbar's overflow area and clears the main panel margin by looking up named
        // template parts; a missing template or part is skipped.
        if (sender is not ToolBar toolBar) return;
        if (toolBar.Template == null) return;
        if (toolBar.Template.FindName("OverflowGrid", toolBar) is FrameworkElement overflowGrid)
            overflowGrid.Visibility = Visibility.Collapsed;

        if (toolBar.Template.FindName("MainPanelBorder", toolBar) is FrameworkElement mainPanelBorder)
            mainPanelBorder.Margin = new Thickness();
    }

    private void ShowOnPlanBtnClick(object sender, MouseButtonEventArgs e)
    {
        if (!_canShowOnPlan) return;
        // Reuses the command handler, which does not read its arguments, so null is passed.
        ShowOnPlan_Executed(sender, null);
    }

    private sealed class CheckFormData : INotifyPropertyChanged
    {
        public CheckFormData()
        {
            ErrorObjs = new ObservableCollection<CaeCheckErrorObj>();
            // Raises IsCadCheck on every list change, so bindings on it are re-evaluated as
            // UpdateView clears and refills the list.
            ErrorObjs.CollectionChanged += (sender, args) => OnPropertyChanged(nameof(IsCadCheck));
        }

        public ObservableCollection<CaeCheckErrorObj> ErrorObjs { get; }

        public bool IsCadCheck => ErrorObjs.Count > 0 && ErrorObjs.Any(error => error.IsCadCheck);

        public bool IsDbCheck => ErrorObjs.Count > 0 && ErrorObjs.Any(error => error.IsDbCheck);

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
