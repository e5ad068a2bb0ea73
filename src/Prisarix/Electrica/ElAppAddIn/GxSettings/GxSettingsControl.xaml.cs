/*
 * Code-behind for a WPF control that lists Gx groups, using a GxSettingsViewModel resolved at
 * construction as its DataContext. Once the toolbar has loaded, its overflow area is hidden and
 * its main panel's margin is removed. A property-grid edit refreshes the list's collection view so
 * changed values show. A double-click with a selected item raises GxGroupDoubleClick for the
 * hosting window.
 */
#nullable disable

using Prisarix.Utils;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Prisarix.Studio.Forms;
using ListView = System.Windows.Controls.ListView;

namespace Prisarix.Electrica.ElAppAddIn.GxSettings;

public partial class GxSettingsControl :
    UserControl
{
    public GxSettingsControl()
    {
        InitializeComponent();
        DataContext = CwPlatform.ResolveNotNull<GxSettingsViewModel>();
    }

    private void Toolbar_OnLoaded(object sender, RoutedEventArgs e)
    {
        ToolBar toolBar = sender as ToolBar;
        if (toolBar == null)
        {
            return;
        }

        // These are toolbar template part names; if the template lacks a part, FindName returns
        // null and that step is skipped.
        var overflowGrid = toolBar.Template.FindName("OverflowGrid", toolBar) as FrameworkElement;
        if (overflowGrid != null)
        {
            overflowGrid.Visibility = Visibility.Collapsed;
        }

        var mainPanelBorder = toolBar.Template.FindName("MainPanelBorder", toolBar) as FrameworkElement;
        if (mainPanelBorder != null)
        {
            mainPanelBorder.Margin = new Thickness(0);
        }
    }

    /// <summary>
    /// This does nothing when ItemsSource is not an ICollectionView.
    /// </summary>
    private void OnPropertyValueChanged(object s, PropertyGridValueChangedEventArgs e)
    {
        ((_gxListView.ItemsSource as ICollectionView))?.Refresh();
    }

    private void _gxListView_OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
        var listView = sender as ListView;
        // Without a selected item nothing is raised, so handlers can rely on a selection existing.
        if (listView?.SelectedItem == null)
        {
            return;
        }

        OnGxGroupDoubleClick();
    }

    #region GxGroupDoubleClick Event
    public event EventHandler GxGroupDoubleClick;

    private void OnGxGroupDoubleClick()
    {
        GxGroupDoubleClick?.Invoke(this, EventArgs.Empty);
    }
    #endregion
}
