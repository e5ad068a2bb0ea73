/*
 * Code-behind for the database manager window. It shows a DbComposite tree passed in through
 * SetData and mirrors the tree selection into the property grid. Button clicks become calls on
 * DataBaseManager, the global database loader, the export service and the help launchers. Each
 * selection change raises PropertyChanged for SelectedDataBaseInfoRecord, so bindings on the
 * selected record follow the tree. The tree handlers hooked in the constructor are unhooked again
 * in OnClosed.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Prisarix.Data.ExportModel;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.WindowCommandsCallback;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Utils;
using Prisarix.Studio.WPF.PropertyGrid;
using Prisarix.Common.Guard;

namespace Prisarix.Data.DataBaseMager;

public sealed partial class DataBaseManagerForm : IClosableWindow, System.ComponentModel.INotifyPropertyChanged
{
    private readonly IGlbDbLoader _glbDbLoader;
    private readonly IExportDbModelService _exportDbModelService;
    private readonly IDialogStack _dialogStack;
    private readonly DataBaseManager _dataBaseManager;
    private readonly IApplicationInformation _applicationInformation;

    private FormModeEnum _formMode;

    #region Tree control property

    /// <summary>
    /// Non-null access to the tree control generated from XAML; throws NullReferenceException while
    /// the generated field is null, for example before InitializeComponent has run.
    /// </summary>
    private Prisarix.Studio.WPF.TreeControl.TreeControl TreeControlInner => TreeControl ?? throw new NullReferenceException();

    #endregion

    #region Property page control property

    /// <summary>
    /// Same guard for the property grid declared in XAML.
    /// </summary>
    private PropertyGridView PropertyPageControlInner => PropertyPageControl ?? throw new NullReferenceException();

    #endregion

    public DataBaseManagerForm(
        DataBaseManager dataBaseManager,
        IGlbDbLoader glbDbLoader,
        IExportDbModelService exportDbModelService,
        IDialogStack dialogStack,
        IApplicationInformation applicationInformation)
    {
        // Only the dialog stack and the application information are null-checked; the other
        // services are stored as given.
        ThrowIf.Argument.IsNull(dialogStack, nameof(dialogStack));
        ThrowIf.Argument.IsNull(applicationInformation, nameof(applicationInformation));

        _dataBaseManager = dataBaseManager;
        _glbDbLoader = glbDbLoader;
        _exportDbModelService = exportDbModelService;
        _dialogStack = dialogStack;
        _applicationInformation = applicationInformation;

        // Must run before the handler hookups below, since WPF assigns the named controls here and
        // TreeControlInner throws until then.
        InitializeComponent();

        TreeControlInner.SelectionChanged += TreeControlSelectedItemChanged;
        // Double-clicking the tree acts like the Edit button on the current selection.
        TreeControlInner.MouseDoubleClick += EditDbButtonClick;
    }

    /// <summary>
    /// Adds the given root to the tree and expands all nodes so every database is visible at once.
    /// </summary>
    internal void SetData(DbComposite root)
    {
        TreeControlInner.AddRoot(root);
        TreeControlInner.ExpandAll();
    }

    public DataBaseInfoRecord? SelectedDataBaseInfoRecord
    {
        get
        {
            // Only the first selected item counts: it is returned if it is a DataBaseInfoRecord,
            // and any other item type, an empty selection or a missing tree gives null.
            if (TreeControl is not null && TreeControl.SelectedItems.Any())
            {
                return TreeControl.SelectedItems[0] as DataBaseInfoRecord;
            }
            return null;
        }
        set
        {
            // Null is ignored, so assigning null leaves the tree selection as it is.
            if (value is not null)
            {
                TreeControlInner.SelectItem(value);
            }
        }
    }

    private void TreeControlSelectedItemChanged(object? sender, EventArgs e)
    {
        // Notifies first so bindings on the selected record update, then hands the whole
        // selection, not just the first item, to the property grid.
        OnPropertyChanged(nameof(SelectedDataBaseInfoRecord));
        PropertyPageControlInner.SelectObjects(TreeControlInner.SelectedItems);
    }

    protected override void OnClosed(EventArgs e)
    {
        // Detaches the two handlers attached in the constructor so the tree no longer calls into
        // this form after it closes.
        TreeControlInner.SelectionChanged -= TreeControlSelectedItemChanged;
        TreeControlInner.MouseDoubleClick -= EditDbButtonClick;
        
        base.OnClosed(e);
    }

    public FormModeEnum FormMode
    {
        get => _formMode;
        set
        {
            // IsHelpAvailable is computed from FormMode, so its change is raised here to refresh
            // bindings on it.
            _formMode = value;
            OnPropertyChanged(nameof(IsHelpAvailable));
        }
    }

    /// <summary>
    /// True only when FormMode is EDITOR.
    /// </summary>
    public bool IsHelpAvailable => FormMode == FormModeEnum.EDITOR;

    /// <summary>
    /// Read live from the folder settings; SettingsButtonClick raises a change for it once the
    /// settings dialog returns.
    /// </summary>
    public bool IsSyncAvailable => _dataBaseManager.DbFolderSettings.IsRemote;

    public SynchronizationState SyncState => _glbDbLoader.SyncState;

    public event System.ComponentModel.PropertyChangedEventHandler? PropertyChanged;

    public void OnPropertyChanged(string property)
    {
        PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(property));
    }

    private void ButtonIsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        if (sender is Button button)
        {
            // Disabled buttons are drawn at half opacity and enabled ones fully opaque.
            button.Opacity = button.IsEnabled ? 1 : 0.5;
        }
    }

    private void NewDbButtonClick(object sender, EventArgs args)
    {
        _dataBaseManager.CreateNewDb(this);
    }

    private void DeleteDbButtonClick(object sender, RoutedEventArgs e)
    {
        // Delete and edit do nothing without a selected DataBaseInfoRecord, for example when
        // nothing or a non-record node is selected.
        if (SelectedDataBaseInfoRecord is null)
        {
            return;
        }
        _dataBaseManager.DeleteRecord(SelectedDataBaseInfoRecord);
        SelectedDataBaseInfoRecord = null;
    }

    private void EditDbButtonClick(object sender, EventArgs args)
    {
        if (SelectedDataBaseInfoRecord is null)
        {
            return;
        }
        _dataBaseManager.EditDb(SelectedDataBaseInfoRecord, this);
    }

    private void SyncClick(object sender, RoutedEventArgs e)
    {
        // Re-opens the global database with false, so local files are kept; DbSettingsViewModel
        // passes true only when the remote folder changes while remote mode is on.
        _glbDbLoader.OpenGlobalDataBase(false);
    }

    private void OfflineHelpButtonClick(object sender, EventArgs args)
    {
        try
        {
            // The PDF is looked up next to the executing assembly and named after the application,
            // e.g. an ApplicationName of App gives App.pdf in that folder.
            var assemblyFolder = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            var helpPath = OS.PathCombiner.Combine(assemblyFolder, _applicationInformation.ApplicationName + ".pdf");
            // UseShellExecute lets the operating system open the file with its default handler; a
            // failure such as a missing file is logged, not thrown.
            new Process
            {
                StartInfo = new ProcessStartInfo(helpPath)
                {
                    UseShellExecute = true
                }
            }.Start();
        }
        catch (Exception exception)
        {
            ExceptionLogger.Log(exception);
        }
    }

    private void OnlineHelpButtonClick(object sender, EventArgs args)
    {
        try
        {
            // Opens a fixed help web page through the shell, normally in the default browser;
            // errors are only logged.
            new Process
            {
                StartInfo = new ProcessStartInfo
                {
                    FileName = "https://docs.vendor.example/articles/database-manager-help",
                    UseShellExecute = true
                }
            }.Start();
        }
        catch (Exception exception)
        {
            ExceptionLogger.Log(exception);
        }
    }

    private void ExportButtonClick(object sender, EventArgs args)
    {
        _exportDbModelService.Export();
    }

    private void SettingsButtonClick(object sender, RoutedEventArgs e)
    {
        var dbSettingsForm = new DataBaseSettingsForm();
        // The steps after this call pick up what the dialog changed: the database list is
        // refreshed, IsSyncAvailable is re-announced because the remote flag may differ now, then
        // the folder destination is saved.
        dbSettingsForm.ShowDialogOnOwner(_dialogStack);
        _glbDbLoader.RefreshDataBaseList();
        OnPropertyChanged(nameof(IsSyncAvailable));
        _dataBaseManager.SaveDbDirDestination();
    }

    private void OnContentRendered(object? sender, EventArgs e)
    {
        // Setting Topmost true and then false lifts the window above others once without keeping
        // it always on top; it then takes keyboard focus.
        Topmost = true;
        Topmost = false;
        Focus();
    }

    public void CloseWindow()
    {
        // Satisfies IClosableWindow by closing the WPF window, which also runs OnClosed.
        Close();
    }

}
