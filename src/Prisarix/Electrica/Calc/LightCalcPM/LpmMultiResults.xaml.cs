/*
 * Code-behind for a WPF view that shows the combined results of several zones. SetData passes the
 * zones to the view model, loads the legend and per-zone settings, and subscribes to legend,
 * settings, display and zone mode changes. Each of these changes reselects MultiResults into the
 * results grid. The mode toolbar items switch the view model between work and emergency lighting.
 */
using System.Windows;
using System.Windows.Controls;
using Prisarix.Collections.WriteProtected.Constant.List;
using Guard;
using Prisarix.ObjectLib.ESN.LumRoomData;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Forms;

namespace Prisarix.Electrica.Calc.LightCalcPM;

public sealed partial class LpmMultiResults
{
    public LpmMultiResults()
    {
        InitializeComponent();

        ViewModel = new LpmMultiResultsViewModel();
        DataContext = ViewModel;

        // Any data change reported by the view model also refreshes the results grid.
        ViewModel.DataChanged += (_, _) => OnDataChanged();
    }

    private LpmMultiResultsViewModel ViewModel { get; }

    public void SetData(ConstantList<LpmInputData> zones, ILegendColorService legendColorService)
    {
        ThrowIf.Argument.IsStructNotInitialized(zones.IsValid, nameof(zones));
        ThrowIf.Argument.IsNull(legendColorService, nameof(legendColorService));

        ViewModel.SetData(zones);
        LpmSettingsWindow.SetData(legendColorService);
        LpmSettingsWindow.LegendChanged += (_, _) => OnDataChanged();

        SettingsGrid.SelectObjects(ViewModel.PerZoneSettings);
        SettingsGrid.PropertyValueChanged += (_, _) => OnDataChanged();

        // The initial mode follows the first zone, so zones must contain at least one entry.
        ModeComboBox.SelectedItem = zones[0].Emergency ? EmergencyItem : WorkItem;
        ViewModel.MultiSettings.DisplaySettingsChanged += (_, _) => OnDataChanged();

        foreach (var zone in zones)
            zone.ActiveDataChanged += (_, _) => OnDataChanged();

        // Fills the results grid once immediately, without waiting for the first change event.
        OnDataChanged();
    }

    private void OnDataChanged()
    {
        ResultsGrid.Select(ViewModel.MultiResults);
    }

    private void WorkLightSelected(object sender, RoutedEventArgs e)
    {
        ViewModel.SetEmergency(false);
    }

    private void EmergencyLightSelected(object sender, RoutedEventArgs e)
    {
        ViewModel.SetEmergency(true);
    }

    /// <summary>
    /// Hides the toolbar's overflow area and removes the main panel margin. Template parts that are
    /// not found are simply left alone.
    /// </summary>
    private void ToolBar_Loaded(object sender, RoutedEventArgs e)
    {
        if (sender is not ToolBar toolBar)
            return;
        // find the OverflowGrid and hide it
        if (toolBar.Template.FindName("OverflowGrid", toolBar) is FrameworkElement overflowGrid)
            overflowGrid.Visibility = Visibility.Collapsed;
        // find the MainPanelBorder and zero its margin for visual consistency
        if (toolBar.Template.FindName("MainPanelBorder", toolBar) is FrameworkElement mainPanelBorder)
            mainPanelBorder.Margin = new Thickness(0, 0, 0, 0);
    }
}
