using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

using Prisarix.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Studio.WPF.TreeControl;

namespace Prisarix.Data.Forms.WPF;

/// <summary>
/// Логика взаимодействия для DataBaseExportExplorer.xaml
/// </summary>
public partial class DataBaseExportExplorer : UserControl
{
    /// <summary>
    /// Инициализирует новый экземпляр класса <see cref="DataBaseExportExplorer"/>
    /// </summary>
    public DataBaseExportExplorer()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Возвращает или устанавливает возможность использовать поиск
    /// </summary>
    public bool ShowSearch
    {
        // Passes straight through to the tree control; nothing is stored here.
        get
        {
            return TreeControl.ShowSearch;
        }
        set
        {
            TreeControl.ShowSearch = value;
        }
    }

    /// <summary>
    /// Возвращает дерево отображения
    /// </summary>
    public DataBaseTreeControl TreeControl
    {
        get
        {
            // The field is null until InitializeComponent has run, so reading TreeControl earlier
            // throws.
            return _dataBaseTreeControl ?? throw new NullReferenceException();
        }
    }

    /// <summary>
    /// Возвращает или устанавливает выбранный источник данных
    /// </summary>
    public IDataBaseInfo? SelectedSource
    {
        get
        {
            return TreeControl.DataSource;
        }
        set
        {
            TreeControl.DataSource = value;
        }
    }

    private void _sourceTreeControl_SelectedItemChanged(object sender, EventArgs e)
    {
        if (sender is Prisarix.Studio.WPF.TreeControl.TreeControl control)
        {
            // Only IDataObject items count. A selection holding none disables export and clears
            // the grid.
            IDataObject[] items = control.GetItemsInSelected<IDataObject>().ToArray();

            if (items.Length != 0)
            {
                _exportButton.IsEnabled = true;

                try
                {
                    // All selected objects go to the grid together.
                    _propertyGrid.SelectObjects(items);
                }
                catch (Exception)
                {
                }
            }
            else
            {
                _exportButton.IsEnabled = false;
                _propertyGrid.Select(null);
            }
        }
    }

    /// <summary>
    /// Срабатывает, когда нажимается кнопка экспорта
    /// </summary>
    public event EventHandler<ExportButtonClickEventArgs>? ExportButtonClick;

    private void _exportButton_Click(object sender, EventArgs e)
    {
        // Nothing is built when no handler is attached.
        if (ExportButtonClick != null)
        {
            List<IItem> items = new();

            // Passes the selected IDataObject items. Handlers get the exportable ones through
            // ExportableObjects.
            items.AddRange(TreeControl.GetItemsInSelected<IDataObject>());

            ExportButtonClick(this, new ExportButtonClickEventArgs(items.ToArray()));
        }
    }

    /// <summary>
    /// Return or set value indicates whether to show button settings
    /// </summary>
    public bool ShowDbSettingsButton
    {
        get
        {
            return _dataBaseTreeControl.ShowDbSettingsButton;
        }
        set
        {
            _dataBaseTreeControl.ShowDbSettingsButton = value;
        }
    }

    /// <summary>
    /// Return <see cref="IDataBaseInfo"/> collection
    /// </summary>
    public System.Collections.ObjectModel.ObservableCollection<IDataBaseInfo> DataSources
    {
        get
        {
            return TreeControl.DataSources;
        }
        set
        {
            TreeControl.DataSources = value;
        }
    }

    /// <summary>
    /// Returns or sets the list of types displayed by the register
    /// </summary>
    public IItemType[]? Types
    {
        // Write-only; the value goes straight to the tree control.
        set
        {
            _dataBaseTreeControl.Types = value;
        }
    }
}
