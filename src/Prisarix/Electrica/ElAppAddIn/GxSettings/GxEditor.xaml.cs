/*
 * Code-behind of the Gx property editor. Each time the DataContext becomes a PropertyViewModel, it
 * builds a fresh GxComboboxViewModel and gives it to the combo box. The edit button opens the
 * group selection from IGxlSetter, starting at the current group's Index or 0 when none is
 * selected. A non-null result is written to the property, and the combo box view model is then
 * rebuilt so that Value is read again against the new property value.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Prisarix.ObjectLib.ESN.Gx;
using Prisarix.Studio.WPF.PropertyGrid;
using Prisarix.Utils;

namespace Prisarix.Electrica.ElAppAddIn.GxSettings;

/// <summary>
/// Interaction logic for GxEditor.xaml
/// </summary>
public partial class GxEditor
{
    private GxComboboxViewModel? _gxComboboxViewModel;
    private ComboBox Combobox => _combobox ?? throw new NullReferenceException();
    private readonly IGxlSetter _gxService;

    /// <inheritdoc />
    public GxEditor()
    {
        InitializeComponent();
        _gxService = CwPlatform.ResolveNotNull<IGxlSetter>();
    }

    private void GxEditor_OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        UpdateComboboxDataContext();
    }

    private void UpdateComboboxDataContext()
    {
        if (DataContext is not PropertyViewModel propertyVm)
            return;

        _gxComboboxViewModel = new GxComboboxViewModel(propertyVm);
        Combobox.DataContext = _gxComboboxViewModel;
    }

    private void OnEditClick(object sender, RoutedEventArgs e)
    {
        var gx = _gxService.SelectGxlGroupDelegate(_gxComboboxViewModel?.Value != null
            ? _gxComboboxViewModel.Value.Group.Index
            : 0);
        if (gx != null && DataContext is PropertyViewModel propertyVm)
        {
            propertyVm.Value = gx;
        }

        UpdateComboboxDataContext();
    }
}
