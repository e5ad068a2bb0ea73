/*
 * Code-behind of the single-zone results view: it creates its own view model as data context and,
 * in SetData, routes legend, display-settings, active-data and view-model changes to
 * OnDataChanged. Each refresh saves the zone, updates the histogram and reselects the input data
 * in the property grid.
 */
using System.Windows;
using System.Windows.Controls;
using Prisarix.ObjectLib.ESN.LumRoomData;

namespace Prisarix.Electrica.Calc.LightCalcPM;

/// <summary>
/// Template for showing the results of PM-estimation for one zone
/// </summary>
public sealed partial class LpmResults
{
    public LpmResults()
    {
        InitializeComponent();

        ViewModel = new LpmResultsViewModel();
        DataContext = ViewModel;
        ViewModel.DataChanged += (_, _) => OnDataChanged();
    }

    public string Text => ViewModel.Text;

    private LpmResultsViewModel ViewModel { get; }

    public void SetData(LpmInputData data, ILegendColorService legendColorService)
    {
        ViewModel.SetData(data);

        LpmSettingsWindow.SetData(legendColorService);
        LpmSettingsWindow.LegendChanged += (_, _) => OnDataChanged();

        // The combo box shows the stored mode, and picking an item sets Emergency through the
        // handlers below.
        ModeComboBox.SelectedItem = data.Emergency ? EmergencyItem : WorkItem;
        data.Settings.DisplaySettingsChanged += (_, _) => OnDataChanged();
        data.ActiveDataChanged += (_, _) => OnDataChanged();

        _histogram.SetData(data, legendColorService);
        // One refresh runs at the end so the view is filled without waiting for an event.
        OnDataChanged();
    }

    private void OnDataChanged()
    {
        ViewModel.SaveData();
        _histogram.Update();
        PropertyGridControl.Select(ViewModel.InputData);
    }

    private void WorkLightSelected(object sender, RoutedEventArgs e)
    {
        // InputData is null-forgiven here, so SetData must have run first.
        ViewModel.InputData!.Emergency = false;
    }

    private void EmergencyLightSelected(object sender, RoutedEventArgs e)
    {
        ViewModel.InputData!.Emergency = true;
    }

    private void ToolBar_Loaded(object? sender, RoutedEventArgs e)
    {
        if (sender is not ToolBar toolBar)
            return;

        // Template parts are found by name and left alone if absent; hiding the overflow grid and
        // zeroing the border margin keeps the toolbar flush.
        if (toolBar.Template.FindName("OverflowGrid", toolBar) is FrameworkElement overflowGrid)
            overflowGrid.Visibility = Visibility.Collapsed;
        if (toolBar.Template.FindName("MainPanelBorder", toolBar) is FrameworkElement mainPanelBorder)
            mainPanelBorder.Margin = new Thickness(0);
    }
}
