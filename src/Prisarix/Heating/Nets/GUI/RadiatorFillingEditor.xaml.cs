/*
 * Edits a RadiatorFillingConfig property inside a property grid, either by picking a saved
 * template from a combo box or by opening the template editor window. The control expects a
 * PropertyViewModel as its DataContext. Each time that context changes, SetSelectedConfig reads
 * the property value and selects the matching template. When several objects are edited at once, a
 * template is selected only if all of them hold equal configs. ComboBoxItemTemplateSelector and
 * GetVisualParent let the combo box show one template in its drop-down list and another in its
 * closed selection box.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Prisarix.Heating.Nets.Module.Ifaces;
using Prisarix.Heating.Nets.Radiators;
using Prisarix.Heating.DbObjects;
using Prisarix.Platform.FormExtension;
using Prisarix.Reflection;
using Prisarix.Studio.WPF.PropertyGrid;

namespace Prisarix.Heating.Nets.GUI;

public sealed partial class RadiatorFillingEditor
{
    #region Fields

    private readonly IHtRadiatorFillingTemplateService _htRadiatorFillingTemplateService;

    #endregion

    #region Constructors

    public RadiatorFillingEditor()
    {
        InitializeComponent();
        _htRadiatorFillingTemplateService = CwPlatform.ResolveNotNull<IHtRadiatorFillingTemplateService>();
        _comboBox.ItemsSource = _htRadiatorFillingTemplateService.LoadTemplates();
        _comboBox.SelectionChanged += (sender, e) =>
                                      {
                                      };

        // Resyncing on every DataContext change keeps the shown template in step with whichever
        // property the control is bound to.
        DataContextChanged += (sender, e) =>
                              {
                                  SetSelectedConfig();
                              };
    }

    #endregion

    #region Methods

    private void SetSelectedConfig()
    {
        PropertyViewModel? propVM = DataContext as PropertyViewModel;
        if (propVM == null)
        {
            return;
        }

        object val = propVM.Property.GetValue(propVM.Instance);

        RadiatorFillingConfig? radiatorFillingConfig = null;
        // A type descriptor stands for a multi-object selection, and GetEditedObjects returns the
        // underlying values. For example, three radiators with equal configs give the first
        // config, but if any one differs the result is null and the selection is cleared.
        if (val is ICustomTypeDescriptor ctd)
        {
            List<object> edObjects = ObjectTypeDescriptor.GetEditedObjects(ctd);
            if (edObjects.Count > 0)
            {
                radiatorFillingConfig = edObjects[0] as RadiatorFillingConfig;
                for (int i = 1; i < edObjects.Count; i++)
                {
                    if (!RadiatorFillingConfig.IsEquals(radiatorFillingConfig, edObjects[i] as RadiatorFillingConfig))
                    {
                        radiatorFillingConfig = null;
                        break;
                    }
                }
            }
        }
        else
        {
            radiatorFillingConfig = val as RadiatorFillingConfig;
        }

        _comboBox.SelectedValue = GetComboBoxItem(radiatorFillingConfig);
    }

    /// <summary>
    /// Returns the combo item equal to val. A config that matches no loaded template is appended to
    /// the items list and returned itself, so SelectedValue can still point at it. A null val
    /// returns null.
    /// </summary>
    private object? GetComboBoxItem(RadiatorFillingConfig? val)
    {
        foreach (object item in _comboBox.Items)
        {
            if (RadiatorFillingConfig.IsEquals((RadiatorFillingConfig)item, val))
            {
                return item;
            }
        }

        if (val != null)
        {
            ((List<RadiatorFillingConfig>)_comboBox.ItemsSource).Add(val);
        }

        return val;
    }

    private void _editBtn_Click(object sender, RoutedEventArgs e)
    {
        RadiatorFillingEditorWindow rfeWindow = new(GetRadiatorConnectionType());
        rfeWindow.ShowDialogOnOwner(CwPlatform.ResolveNotNull<IDialogStack>());
        // The list is reloaded after the dialog because the window saves its template list when it
        // closes, so templates added or deleted there show up here.
        _comboBox.ItemsSource = _htRadiatorFillingTemplateService.LoadTemplates();
        if (rfeWindow.DialogResult.GetValueOrDefault())
        {
            ((PropertyViewModel)DataContext).Value = rfeWindow.RadiatorFillingConfig;
        }

        SetSelectedConfig();
    }

    /// <summary>
    /// Walks PropertyViewModel, then item object, then heating device, then DbRadiator. If any link
    /// is missing or is of another type, the default connection type is returned.
    /// </summary>
    private RadiatorConnectionType GetRadiatorConnectionType()
    {
        RadiatorConnectionType radiatorConnectionType = default;

        PropertyViewModel? propVM = DataContext as PropertyViewModel;
        if (propVM == null)
        {
            return radiatorConnectionType;
        }

        IItemObject? io = propVM.Instance as IItemObject;
        if (io == null)
        {
            return radiatorConnectionType;
        }

        HeatingReDrawableDevice? hrd = io.Object as HeatingReDrawableDevice;
        if (hrd == null)
        {
            return radiatorConnectionType;
        }

        DbRadiator? dbr = hrd.Db as DbRadiator;
        if (dbr == null)
        {
            return radiatorConnectionType;
        }

        radiatorConnectionType = dbr.RadiatorConnectionType;

        return radiatorConnectionType;
    }

    #endregion
}

/// <summary>
/// Chooses DropDownTemplate for items rendered inside a ComboBoxItem, which is the open list, and
/// SelectedTemplate otherwise, which is the closed combo box's selection area.
/// </summary>
public class ComboBoxItemTemplateSelector : DataTemplateSelector
{
    #region Properties

    public DataTemplate? SelectedTemplate { get; set; }

    public DataTemplate? DropDownTemplate { get; set; }

    #endregion

    #region Methods

    public override DataTemplate SelectTemplate(object item, DependencyObject container)
    {
        return container.GetVisualParent<ComboBoxItem>() != null ? DropDownTemplate : SelectedTemplate;
    }

    #endregion
}

public static class DependencyObjectExtensions
{
    #region Methods

    /// <summary>
    /// Tests the starting object itself first, then climbs through VisualTreeHelper parents. It
    /// returns null once it passes the root without finding a T.
    /// </summary>
    public static T? GetVisualParent<T>(this DependencyObject child) where T : Visual
    {
        while ((child != null) && !(child is T))
        {
            child = VisualTreeHelper.GetParent(child);
        }

        return (T?)child;
    }

    #endregion
}
