/*
 * Hosts a legend colour scheme editor and keeps the active scheme of an ILegendColorService in
 * step with it. SetData gives the editor the service's root. On load, the editor selects the
 * stored settings item that matches the active scheme. Picking a different scheme writes it back
 * to the service. Both scheme switches and property edits are reported through LegendChanged.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Prisarix.ObjectLib.ESN.LumRoomData;
using Prisarix.ObjectLib.ESN.LumRoomData.Illumination;

namespace Prisarix.Electrica.Calc.LightCalcPM;

public sealed partial class LpmSettingsWindow : UserControl
{
    public event EventHandler? LegendChanged;

    private ILegendColorService? _legendColorService;

    public LpmSettingsWindow()
    {
        InitializeComponent();
        Editor.SelectedSchemeChanged += OnSelectedSchemeChanged!;
        Editor.PropertyValueChanged += OnPropertyValueChanged!;
    }

    public void SetData(ILegendColorService legendColorService)
    {
        Guard.ThrowIf.Argument.IsNull(legendColorService);

        _legendColorService = legendColorService;
        Editor.SetRoot(legendColorService.Root);
    }

    private void Window_Loaded(object sender, RoutedEventArgs e)
    {
        // Without a service, or without a matching item, null is passed to SelectScheme.
        var currentRoot = _legendColorService?.Root.Settings.FirstOrDefault(s => s.EqualsSettings(_legendColorService.ActiveScheme));
        Editor.SelectScheme(currentRoot);
    }

    private void OnSelectedSchemeChanged(object sender, IlluminationRootItem rootItem)
    {
        Guard.ThrowIf.Argument.IsNull(rootItem);

        if (_legendColorService is null)
        {
            return;
        }

        // A selection equal to the active scheme, such as the one made on load, leaves the service
        // alone and raises no event.
        if (rootItem.EqualsSettings(_legendColorService.ActiveScheme))
        {
            return;
        }

        _legendColorService.ActiveScheme = rootItem;

        LegendChanged?.Invoke(this, EventArgs.Empty);
    }

    private void OnPropertyValueChanged(object sender, EventArgs e)
    {
        Guard.ThrowIf.Argument.IsNull(sender);

        LegendChanged?.Invoke(this, e);
    }
}
