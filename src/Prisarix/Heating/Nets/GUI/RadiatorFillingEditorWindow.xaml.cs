/*
 * Dialog for maintaining radiator filling templates. The list box shows templates loaded from the
 * template service, the property grid edits the selected one, and the whole list is saved back
 * when the window closes. The view over ExistingTemplates can be filtered with the service's
 * CheckTemplate against the connection type given to the constructor. Choosing a template, by
 * button or by double click, sets DialogResult to true so the caller can read
 * RadiatorFillingConfig. The view and its filter are set up before InitializeComponent, and
 * templates are loaded after it, because LoadExistingTemplates needs the list box.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Prisarix.Heating.Nets.Module.Ifaces;
using Prisarix.Heating.Nets.Radiators;
using Prisarix.Studio.Forms;
using Prisarix.Heating.DbObjects;

namespace Prisarix.Heating.Nets.GUI;

public partial class RadiatorFillingEditorWindow
{
    #region Fields

    private readonly RadiatorConnectionType _radiatorConnectionType;

    private readonly IHtRadiatorFillingTemplateService _htRadiatorFillingTemplateService;

    /// <summary>
    /// This is the default view over ExistingTemplates, so changing its filter changes what
    /// bindings to that collection display.
    /// </summary>
    private readonly ICollectionView _templatesView;

    #endregion

    #region Constructors

    public RadiatorFillingEditorWindow()
    {
        _htRadiatorFillingTemplateService = CwPlatform.ResolveNotNull<IHtRadiatorFillingTemplateService>();
        _templatesView = CollectionViewSource.GetDefaultView(ExistingTemplates);
        _templatesView.Filter = TemplateFilter;
        InitializeComponent();

        LoadExistingTemplates();
    }

    public RadiatorFillingEditorWindow(RadiatorConnectionType radiatorConnectionType = default)
    {
        _htRadiatorFillingTemplateService = CwPlatform.ResolveNotNull<IHtRadiatorFillingTemplateService>();
        _radiatorConnectionType = radiatorConnectionType;
        DataContext = RadiatorFillingConfig;
        _templatesView = CollectionViewSource.GetDefaultView(ExistingTemplates);
        _templatesView.Filter = TemplateFilter;
        this.InitializeComponent();

        LoadExistingTemplates();
    }

    #endregion

    #region Properties

    public ObservableCollection<RadiatorFillingConfig> ExistingTemplates { get; } = new();

    /// <summary>
    /// Throws if it is used before InitializeComponent has assigned _listBox.
    /// </summary>
    private ListBox ListBox => _listBox ?? throw new NullReferenceException();

    #endregion

    #region Methods

    private void LoadExistingTemplates()
    {
        ExistingTemplates.Clear();
        foreach (RadiatorFillingConfig rfc in _htRadiatorFillingTemplateService.LoadTemplates())
        {
            ExistingTemplates.Add(rfc);
        }

        // Preselecting the first template gives the property grid something to show. An empty list
        // leaves nothing selected.
        if (ExistingTemplates.Count > 0)
        {
            ListBox.SelectedItem = ExistingTemplates[0];
        }
    }

    /// <summary>
    /// Keeps an item only when the service accepts it for this window's connection type.
    /// </summary>
    private bool TemplateFilter(object item)
    {
        return _htRadiatorFillingTemplateService.CheckTemplate(item as RadiatorFillingConfig, _radiatorConnectionType);
    }

    public RadiatorFillingConfig? RadiatorFillingConfig => _listBox?.SelectedItem as RadiatorFillingConfig;

    /// <summary>
    /// Forces the selected item's Image to re-read its Source binding after a property edit, so the
    /// preview reflects the new values. It returns early if the item has no generated container or
    /// contains no Image.
    /// </summary>
    private void UpdateImage()
    {
        if (_listBox.ItemContainerGenerator.ContainerFromItem(_listBox.SelectedItem) is not ListBoxItem item)
        {
            return;
        }

        BindingExpression? bindingExpression = GetChild<Image>(item)?.GetBindingExpression(Image.SourceProperty);
        if (bindingExpression == null)
        {
            return;
        }

        bindingExpression.UpdateTarget();
    }

    /// <summary>
    /// Searches the visual tree depth-first and returns the first descendant whose type is exactly
    /// T. Subclasses of T do not match.
    /// </summary>
    private T? GetChild<T>(DependencyObject parentObject) where T : class
    {
        int count = VisualTreeHelper.GetChildrenCount(parentObject);
        for (int i = 0; i < count; i++)
        {
            DependencyObject child = VisualTreeHelper.GetChild(parentObject, i);
            if (child.GetType() == typeof(T))
            {
                return child as T;
            }

            T? result = GetChild<T>(child);
            if (result != null)
            {
                return result;
            }
        }

        return null;
    }

    private void _propertyGrid_PropertyValueChanged(object s, PropertyGridValueChangedEventArgs e)
    {
        UpdateImage();
    }

    private void _closeBtn_Click(object sender, RoutedEventArgs e)
    {
        this.Close();
    }

    private void _chooseBtn_Click(object sender, RoutedEventArgs e)
    {
        DialogResult = true;
        this.Close();
    }

    private void _delBtn_Click(object sender, RoutedEventArgs e)
    {
        if (_listBox.SelectedItem == null)
        {
            return;
        }

        // Removal changes only the in-memory list; it is persisted when the window closes.
        ExistingTemplates.Remove(_listBox.SelectedItem as RadiatorFillingConfig);
    }

    private void _listBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        // The delete and choose buttons are enabled only while an item is selected.
        _propertyGrid.Select(_listBox.SelectedValue);
        if (_listBox.SelectedItem == null)
        {
            _delBtn.IsEnabled = false;
            _chooseBtn.IsEnabled = false;
        }
        else
        {
            _delBtn.IsEnabled = true;
            _chooseBtn.IsEnabled = true;
        }
    }

    private void RadiatorFillingEditor_Closed(object sender, EventArgs e)
    {
        // Runs on every close, including the Close button. Additions, edits and deletions are
        // therefore saved whether or not a template was chosen.
        _htRadiatorFillingTemplateService.SaveTemplates(new List<RadiatorFillingConfig>(ExistingTemplates));
    }

    private void _newBtn_Click(object sender, RoutedEventArgs e)
    {
        // A new default config is added and selected, which shows it in the property grid for
        // editing.
        RadiatorFillingConfig rfc = new();
        ExistingTemplates.Add(rfc);
        _listBox.SelectedItem = rfc;
    }

    private void _listBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
        if (_listBox.SelectedItem == null)
        {
            return;
        }

        DialogResult = true;
        this.Close();
    }

    /// <summary>
    /// Checking clears the filter, so every loaded template is listed. Unchecking puts
    /// TemplateFilter back.
    /// </summary>
    private void _isHideInappropriate_Checked(object sender, RoutedEventArgs e)
    {
        _templatesView.Filter = null;
    }

    private void _isHideInappropriate_Unchecked(object sender, RoutedEventArgs e)
    {
        _templatesView.Filter = TemplateFilter;
    }

    #endregion
}
