/*
 * Code-behind for the database folder settings dialog. Its DataContext is a DbSettingsViewModel
 * over the current folder settings, rebuilt after each change made through the database manager
 * service. Buttons open the local or remote folder in the system file browser, and Enter in a path
 * box commits its text.
 */
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Input;
using Key = System.Windows.Input.Key;
using TextBox = System.Windows.Controls.TextBox;

namespace Prisarix.Data.DataBaseMager;

public sealed partial class DataBaseSettingsForm
{
    private readonly IDataBaseManager _dataBaseManagerSrv;
    private readonly IDatabaseFolderSettings _databaseFolderSettings;

    public DataBaseSettingsForm()
    {
        // Services are resolved from the platform container, which lets DataBaseManagerForm create
        // this form with a parameterless new.
        _dataBaseManagerSrv = CwPlatform.ResolveNotNull<IDataBaseManager>();
        _databaseFolderSettings = CwPlatform.ResolveNotNull<IDatabaseFolderSettings>();
        UpdateDataContext();

        InitializeComponent();

        // The folder-open buttons are enabled only when running on Windows.
        _openFolderButton.IsEnabled = OS.CurrentOS == OsType.WINDOWS;
        _openNetFolderButton.IsEnabled = OS.CurrentOS == OsType.WINDOWS;
    }

    private void UpdateDataContext()
    {
        // A fresh view model replaces the old one, so every binding re-reads DirDest,
        // RemoteDirDest and IsRemote from the settings.
        DataContext = new DbSettingsViewModel(_databaseFolderSettings.DbFolderSettings);
    }

    private void OnChangeLocalDirClick(object sender, RoutedEventArgs e)
    {
        _dataBaseManagerSrv.ChangeLocalDbDirectory();
        UpdateDataContext();
    }

    private void OnChangeRemoteDirClick(object sender, RoutedEventArgs e)
    {
        _dataBaseManagerSrv.ChangeRemoteDbDirectory();
        UpdateDataContext();
    }

    private void OnEditOrderClick(object sender, RoutedEventArgs e)
    {
        _dataBaseManagerSrv.EditDbOrder();
        UpdateDataContext();
    }

    private void OnCloseClick(object sender, RoutedEventArgs e)
    {
        Close();
    }

    private void OnOpenLocalDirClick(object sender, RoutedEventArgs e)
    {
        var viewModel = (DbSettingsViewModel)DataContext;
        OpenFolder(viewModel.DirDest);
    }

    private static void OpenFolder(string name)
    {
        // Null, empty or nonexistent paths are ignored silently; otherwise the shell opens the
        // directory.
        if (string.IsNullOrEmpty(name))
        {
            return;
        }

        if (!Directory.Exists(name))
        {
            return;
        }

        Process.Start(new ProcessStartInfo(name) { UseShellExecute = true });
    }

    private void OnOpenRemoteDirClick(object sender, RoutedEventArgs e)
    {
        var viewModel = (DbSettingsViewModel)DataContext;
        OpenFolder(viewModel.RemoteDirDest);
    }

    private void LocalLibraryTextBox_OnKeyDown(object sender, KeyEventArgs e)
    {
        // Enter pushes the current text to the binding source at once instead of waiting for the
        // binding's normal update.
        if (e.Key == Key.Enter)
        {
            ((TextBox)sender).GetBindingExpression(TextBox.TextProperty)!.UpdateSource();
        }
    }

}
