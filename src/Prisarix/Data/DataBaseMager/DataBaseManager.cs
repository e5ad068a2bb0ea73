/*
 * Manages the database files listed in a manager dialog. It creates a new database by copying a
 * template file and any same-named data folder into the database folder, deletes records and sends
 * their files to the recycle bin, opens a record for editing in a nested window, and switches
 * between local and remote database folders. Folder settings are persisted under a settings
 * folder, and so is the database sort order. The record list and the folder settings are held by
 * the injected loader and folder-settings services, and most public members forward to them.
 * LoadDbDirDestination sets the settings folder; until it runs, saving settings does nothing and
 * the sort file path is relative.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.VisualBasic.FileIO;
using Prisarix.Data.DbSourceFile;
using Prisarix.Data.ExportModel;
using Prisarix.Data.Forms.WPF;
using Prisarix.Data.Localization;
using Prisarix.Graphic;
using Prisarix.Kit;
using static Prisarix.OS;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Platform.WindowCommandsCallback;
using Prisarix.Reflection;
using Prisarix.Studio.Core;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Localization;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using Prisarix.Utils.IO;
using CommonDialog = System.Windows.Forms.CommonDialog;
using DialogResult = Prisarix.Platform.PlatformIfaces.DialogResult;
using FileInfo = System.IO.FileInfo;
using Prisarix.Platform.UI;
using Prisarix.Platform.Platform;

namespace Prisarix.Data.DataBaseMager
{
    /// <summary>
    /// Holds no record list of its own: the list lives in the IGlbDbLoader service, and the folder
    /// choice lives in IDatabaseFolderSettings, so other holders of those services see the same
    /// state.
    /// </summary>
    [Component]
    public sealed class DataBaseManager : IDataBaseManager
    {
        #region вынести в другую сущность

        /// <summary>
        /// Copied onto the manager form and onto the edit window each time one is created.
        /// </summary>
        public bool ShowInTaskBar { get; set; } = true;

        /// <summary>
        /// Created and loaded from DbOrderPath on the first read of the DbSorter property.
        /// </summary>
        private DbSorter _dbSorter;
        /// <summary>
        /// Stays empty until LoadDbDirDestination assigns it.
        /// </summary>
        private string _settingFolder = string.Empty;
        #endregion

        #region общее
        private readonly IDirectories _directories;
        private readonly IDialogStack _dialogStack;
        private readonly IMessageBox _messageBox;
        private readonly IExportDbModelService _exportDbModelService;
        private readonly IDatabaseFolderSettings _databaseFolderSettings;
        private readonly IGlbDbLoader _glbDbLoader;
        /// <summary>
        /// Receives the message of an exception thrown while PrivateEditDb loads tables.
        /// </summary>
        private string _lastExceptionMessage;
        /// <summary>
        /// Holds the template file name without its extension. It is set through the write-only
        /// DbNewFile property and combined into DefaultDbFileName.
        /// </summary>
        private string _dbNewFile;
        private readonly IWindowCommandsCallbackService _windowCommandsCallbackService;
        private readonly IApplicationInformation _applicationInformation;

        public DataBaseManager(
            IDirectories directories,
            IDialogStack dialogStack,
            IMessageBox messageBox,
            IExportDbModelService exportDbModelService,
            IDatabaseFolderSettings databaseFolderSettings,
            IGlbDbLoader glbDbLoader,
            IWindowCommandsCallbackService windowCommandsCallbackService,
            IApplicationInformation applicationInformation)
        {
            // Every dependency is checked before any field is assigned, so a null argument leaves
            // no half-built instance.
            Guard.ThrowIf.Argument.IsNull(applicationInformation, nameof(applicationInformation));
            Guard.ThrowIf.Argument.IsNull(windowCommandsCallbackService, nameof(windowCommandsCallbackService));
            Guard.ThrowIf.Argument.IsNull(glbDbLoader, nameof(glbDbLoader));
            Guard.ThrowIf.Argument.IsNull(databaseFolderSettings, nameof(databaseFolderSettings));
            Guard.ThrowIf.Argument.IsNull(exportDbModelService, nameof(exportDbModelService));
            Guard.ThrowIf.Argument.IsNull(messageBox, nameof(messageBox));
            Guard.ThrowIf.Argument.IsNull(directories, nameof(directories));
            Guard.ThrowIf.Argument.IsNull(dialogStack, nameof(dialogStack));

            _directories = directories;
            _dialogStack = dialogStack;
            _messageBox = messageBox;
            _exportDbModelService = exportDbModelService;
            _databaseFolderSettings = databaseFolderSettings;
            _glbDbLoader = glbDbLoader;
            _windowCommandsCallbackService = windowCommandsCallbackService;
            _applicationInformation = applicationInformation;
        }

        /// <summary>
        /// Copies the database file. If a directory next to the source has the source's name
        /// without extension, it is copied into DbFolder under that same template name, not the new
        /// file's name. The method returns false only when the file copy, or the removal before it,
        /// fails. A failed folder copy shows a warning and still returns true. Example: copying
        /// "X\Empty.ext" also copies "X\Empty" to DbFolder\Empty.
        /// </summary>
        private bool CopyDataBase(string fullNamePath, string newFileName, bool overwrite = false)
        {
            try
            {
                // When overwriting, the record using the destination path is taken out of the
                // loader's list before the file is replaced.
                if (overwrite)
                {
                    CloseAndRemoveDatabase(newFileName);
                }

                // Without overwrite, an existing destination makes File.Copy throw, and the
                // general catch below logs it and returns false.
                File.Copy(fullNamePath, newFileName, overwrite);

                var nameWithoutExt = Path.GetFileNameWithoutExtension(fullNamePath);
                var sourceFiles = new DirectoryInfo(Path.GetDirectoryName(fullNamePath));
                // The file name without extension is used as a search pattern, so the result holds
                // at most the matching subdirectories of the source folder.
                var dataFolder = sourceFiles.GetDirectories(nameWithoutExt);

                if (dataFolder.Length > 0)
                {
                    try
                    {
                        // Microsoft.VisualBasic's CopyDirectory without the overwrite flag fails
                        // when the target already holds files of the same name. This inner catch
                        // turns that, or any other failure, into a warning.
                        FileSystem.CopyDirectory(dataFolder[0].FullName, PathCombiner.Combine(DbFolder, nameWithoutExt));
                    }
                    catch (Exception)
                    {
                        _messageBox.Show(PlatformLocalizationDictionary.ФайлУжеСуществует,
                            PlatformLocalizationDictionary.ФайлНеСкопирован, MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                }
            }
            catch (PathTooLongException)
            {
                // The long-path advice and the cannot-copy notice are joined with a blank line
                // between them.
                var message =
                    StudioKitLocalizationDictionary.СлишкомДлинныйПутьДоПапкиБазыДанных_РасположитеБазыДанныхБлижеККорнюДиска.GetLocalizedString() +
                    "\n\n" +
                    StudioKitLocalizationDictionary.СтудияНеМожетСкопироватьБазуДанных.GetLocalizedString();
                _messageBox.Show(message, StudioKitLocalizationDictionary.СлишкомДлинныйПутьДоРасположенияБазыДанных,
                    MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }
            catch (Exception ex)
            {
                ExceptionLogger.Log(ex,
                    DataBaseLocalizationDictionary.НевозможноКопироватьБазуДанных.GetLocalizedString());
                return false;
            }

            return true;
        }

        /// <summary>
        /// The children are copied with ToList first, so removing a record does not change the
        /// collection being looped over. Only the first record whose DbFile equals the path with an
        /// exact, case-sensitive string match is removed. No match does nothing.
        /// </summary>
        private void CloseAndRemoveDatabase(string destinationPath)
        {
            var temp = _glbDbLoader.ItemComposite.Children.OfType<DataBaseInfoRecord>().ToList();
            foreach (var item in temp)
            {
                if (item.DbFile == destinationPath)
                {
                    _glbDbLoader.RemoveDataBaseInfoRecord(item);
                    return;
                }
            }
        }


        /// <summary>
        /// Used as the input dialog's validator: it shows the error itself and returns false for a
        /// blank, whitespace-only or invalid file name. The IsNullOrWhiteSpace test alone already
        /// covers the empty case.
        /// </summary>
        private bool CheckNewFileValue(string value)
        {
            if (string.IsNullOrEmpty(value) || string.IsNullOrWhiteSpace(value))
            {
                _messageBox.Show(DataBaseLocalizationDictionary.ИмяФайлаНеДолжноБытьПустым.GetLocalizedString(),
                    DataBaseLocalizationDictionary.ОшибкаСозданияФайла.GetLocalizedString(),
                    MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }

            if (IO.IsInvalidFileName(value))
            {
                _messageBox.Show(
                    IOErrorMessages.InvalidFileNameErrorMessage,
                    DataBaseLocalizationDictionary.ОшибкаСозданияФайла.GetLocalizedString(),
                    MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Asks for a name and adds the database extension. It then requires that DbFolder exists,
        /// that no file of that name exists there, and that the template exists. It copies the
        /// template, opens the copy as a record and selects it in the parent form. Each step that
        /// fails ends the method; a missing DbFolder ends it without any message.
        /// </summary>
        internal void CreateNewDb(DataBaseManagerForm parent)
        {
            var inputDialog =
                new SimpleInputDialog(
                    DataBaseLocalizationDictionary.ВведитеИмяФайла_.GetLocalizedString(),
                    DataBaseLocalizationDictionary.СозданиеНовойБазыДанных.GetLocalizedString(),
                    CheckNewFileValue) { Owner = parent };

            var inputDialogResult = inputDialog.ShowDialogOnOwner(_dialogStack);
            if (inputDialogResult == false)
            {
                return;
            }

            var newFileName = inputDialog.Result;
            
            newFileName = GetActualDbFileName(newFileName);

            if (!Directory.Exists(DbFolder))
            {
                return;
            }

            // Example: entry "Sales" becomes "Sales" plus ActiveDbExtension, combined with
            // DbFolder.
            var newFilePath = PathCombiner.Combine(DbFolder, newFileName);
            if (CheckFileExistence(newFilePath))
            {
                return;
            }


            var defaultDb = DefaultDbFileName;

            // DefaultDbFileName is already a full path under the installation folder, so it is
            // checked as it is.
            if (!CheckDefaultDbExistence(defaultDb))
            {
                return;
            }

            var fullNamePath = PathCombiner.Combine(DbFolder, defaultDb);
            var copyResult = CopyDataBase(fullNamePath, newFilePath);

            if (!copyResult)
            {
                return;
            }

            // A null result means the loader could not open the copied file; the copy stays on
            // disk unlisted.
            var item = AddNewRecord(newFilePath);
            if (item is null)
            {
                return;
            }

            // The shown name is the user's entry without extension, and the description is
            // cleared.
            item.DbDescription = String.Empty;
            item.DbName = Path.GetFileNameWithoutExtension(newFileName);

            parent.SelectedDataBaseInfoRecord = item;
        }

        private bool CheckDefaultDbExistence(string defaultDb)
        {

            if (File.Exists(defaultDb))
            {
                return true;
            }

            var message = DataBaseLocalizationDictionary.НетБазыПоУмолчанию.GetLocalizedString();
            _messageBox.Show(message, PlatformLocalizationDictionary.Ошибка, MessageBoxButton.OK, MessageBoxImage.Error);
            return false;
        }

        /// <summary>
        /// Returns true when the file exists, after showing the error. Callers stop on true.
        /// </summary>
        private bool CheckFileExistence(string newFilePath)
        {
            if (!File.Exists(newFilePath))
            {
                return false;
            }

            var message =
                string.Format(
                    DataBaseLocalizationDictionary.Файл_0_УжеСодержитсяВПапкеБазДанных.GetLocalizedString(),
                    Path.GetFileName(newFilePath));

            _messageBox.Show(message, PlatformLocalizationDictionary.Ошибка, MessageBoxButton.OK, MessageBoxImage.Error);
            return true;
        }

        /// <summary>
        /// The extension check is a case-sensitive string compare. A name whose extension differs
        /// only in letter case, or that has another extension such as "v1.2", gets the database
        /// extension appended. A name already ending in it is returned unchanged.
        /// </summary>
        internal static string GetActualDbFileName(string fileName)
        {
            if (Path.GetExtension(fileName) != DbFileExtension.ActiveDbExtension)
            {
                fileName += DbFileExtension.ActiveDbExtension;
            }

            return fileName;
        }

        /// <summary>
        /// If DbNewFile was never set, the null name concatenates to just the extension.
        /// </summary>
        public string DefaultDbFileName => PathCombiner.Combine(DbNewFolder, _dbNewFile + DbFileExtension.ActiveDbExtension);

        /// <summary>
        /// Only records the loader manages to open are added to DBComposite.
        /// </summary>
        private DataBaseInfoRecord AddNewRecord(string fileName)
        {
            var item = _glbDbLoader.OpenDataBase(fileName);
            if (item is null)
            {
                return null;
            }

            _glbDbLoader.DBComposite.Add(item);
            return item;
        }

        /// <summary>
        /// The list is refreshed before the form receives DBComposite. The form is pushed as the
        /// current window while shown, and PopWindow runs in finally whether or not showing throws.
        /// </summary>
        public void ShowDataBaseManager()
        {
            try
            {
                var manageDbForm = new DataBaseManagerForm(this, _glbDbLoader, _exportDbModelService, _dialogStack,  _applicationInformation)
                { ShowInTaskbar = ShowInTaskBar, FormMode = Mode };
                _glbDbLoader.RefreshDataBaseList();

                _windowCommandsCallbackService.PushWindow(manageDbForm);
                manageDbForm.SetData(_glbDbLoader.DBComposite);
                manageDbForm.ShowDialogOnOwner(_dialogStack);
            }
            finally
            {
                _windowCommandsCallbackService.PopWindow();
            }
        }


        /// <summary>
        /// Non-record selections and a "No" answer return without changes. The file path is read
        /// before the record is removed.
        /// </summary>
        public void DeleteRecord(object selectedRecord)
        {
            if (selectedRecord is not DataBaseInfoRecord record)
            {
                return;
            }

            var file = record.DbFile;

            var dr = _messageBox.Show(DataBaseLocalizationDictionary.УдалитьУказаннуюБазу_.GetLocalizedString(),
                DataBaseLocalizationDictionary.ПодтверждениеУдаления.GetLocalizedString(),
                MessageBoxButton.YesNo, MessageBoxImage.Question);

            if (dr != DialogResult.Yes)
            {
                return;
            }

            // A garbage collection is forced even if removal or closing throws. The file deletion
            // below is reached only when both succeed.
            try
            {
                _glbDbLoader.RemoveDataBaseInfoRecord(record);
                record.CloseDataSource();
            }
            finally
            {
                GC.Collect();
            }

            TryDeleteDbFile(file);
        }

        /// <summary>
        /// Sends the file to the recycle bin, showing only error dialogs. The user cancelling makes
        /// FileSystem throw OperationCanceledException, which is ignored. Other exceptions reach
        /// the caller, and a missing file is skipped.
        /// </summary>
        private void TryDeleteDbFile(string dbFile)
        {
            try
            {
                if (File.Exists(dbFile))
                {
                    FileSystem.DeleteFile(dbFile, UIOption.OnlyErrorDialogs, RecycleOption.SendToRecycleBin);
                }
            }
            catch (OperationCanceledException)
            {
                //при отмене удаления пропускаем
            }
        }

        internal void EditDb(object selectedRecord, DataBaseManagerForm dataBaseManagerForm)
        {
            PrivateEditDb(selectedRecord, dataBaseManagerForm);
        }

        /// <summary>
        /// Requires a data source that reopens its connection and loads its tables. It then shows a
        /// modal DataBaseWindow for this record alone, and restores the previous active source,
        /// unload setting and window stack afterwards.
        /// </summary>
        void PrivateEditDb(object selectedRecord, DataBaseManagerForm dataBaseManagerForm)
        {
            if (selectedRecord is not DataBaseInfoRecord record)
            {
                return;
            }

            if (record.DataSource == null || !record.DataSource.ReopenConnection())
            {
                var recordDbName = record.DbName;
                string message =
                    string.Format(
                        DataBaseLocalizationDictionary.РедактированиеБазы_0_Невозможно_ВозможноОтсутствуетФайлБазыДанных.
                            GetLocalizedString(), recordDbName);

                _messageBox.Show(message, PlatformLocalizationDictionary.Ошибка, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            try
            {
                // Only the concrete DataSource type loads tables here. A failure keeps the
                // exception message and ends the edit without showing anything.
                if (record.DataSource is DataSource source)
                {
                    source.LoadTables();
                }
                
            }
            catch (Exception ex)
            {
                _lastExceptionMessage = ex.Message;
                return;
            }

            // The current active source and unload flag are captured before the try so the finally
            // block can put them back.
            var activeSource = AddIn.GetActiveSource(record.DataSource.DataAssembly);
            var oldUnloadSetting = DataSourceUnloadSettings.IsUnloadEnabled;
            try
            {
                // Unloading of data sources stays disabled while the edit window is open.
                DataSourceUnloadSettings.IsUnloadEnabled = false;
                // In remote mode the active source is neither replaced here nor restored below.
                if (!DbFolderSettings.IsRemote)
                {
                    AddIn.SetActiveSource(record.DataSource);
                }

                // The tree's settings button is hidden and DataSources holds only the selected
                // record.
                using (var form = new DataBaseWindow
                {
                    Owner = dataBaseManagerForm,
                    _dataBaseTreeControl = { ShowDbSettingsButton = false },
                    DataSources = new System.Collections.ObjectModel.ObservableCollection<IDataBaseInfo> { record },
                    ShowInTaskbar = ShowInTaskBar
                })
                {
                    dataBaseManagerForm.FormMode = Mode;
                    _windowCommandsCallbackService.PushWindow(form);
                    form.ShowDialogOnOwner(_dialogStack);
                }
            }
            catch (Exception e)
            {
                ExceptionLogger.Log(e,
                    DataBaseLocalizationDictionary.НевозможноРедактироватьБазуДанных_ВозможноФайлБазыДанныхНеСуществует.GetLocalizedString());
            }
            finally
            {
                if (!DbFolderSettings.IsRemote)
                {
                    AddIn.SetActiveSource(activeSource);
                }
                DataSourceUnloadSettings.IsUnloadEnabled = oldUnloadSetting;
                _windowCommandsCallbackService.PopWindow();
            }
        }

        /// <summary>
        /// Write-only: the value is read back only through DefaultDbFileName.
        /// </summary>
        public string DbNewFile
        {
            set
            {
                _dbNewFile = value;
            }
        }

        /// <summary>
        /// Passed to the manager form when it is created, and set again on it before an edit window
        /// opens.
        /// </summary>
        public FormModeEnum Mode { get; set; }

        #region Директории

        public string DbFolder
        {
            get { return _databaseFolderSettings.DbFolder; }
        }

        /// <summary>
        /// The folder holding the template database, named "NewDataBase" under the program
        /// installation directory.
        /// </summary>
        private string DbNewFolder => PathCombiner.Combine(_directories.ProgramInstallation, "NewDataBase");

        #region ChangeDbDirectory

        /// <summary>
        /// Starts the folder dialog at the saved local folder and switches to local mode.
        /// </summary>
        public void ChangeLocalDbDirectory()
        {
            ChangeDbDirectory(DbFolderSettings.DirDest, true);
        }

        /// <summary>
        /// Starts the folder dialog at the saved remote folder and switches to remote mode.
        /// </summary>
        public void ChangeRemoteDbDirectory()
        {
            ChangeDbDirectory(DbFolderSettings.RemoteDirDest, false);   
        }

        /// <summary>
        /// A cancelled dialog changes nothing, and so does a chosen path over 170 characters, which
        /// shows a warning instead. Example: a 171-character path is rejected. Otherwise the chosen
        /// path is stored as the local or remote folder and IsRemote is set to match. The loader
        /// then reopens the global database.
        /// </summary>
        private void ChangeDbDirectory(string initPath, bool isLocal)
        {
            var dialog = new FolderBrowserDialog();
            if (!string.IsNullOrEmpty(initPath) && Directory.Exists(initPath))
            {
                dialog.SelectedPath = initPath;
            }

            var result = dialog.ShowDialogOnOwner(_dialogStack);
            if (result != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            var selectedPath = dialog.SelectedPath;

            try
            {
                // The length check throws and catches within this method, so the limit and its
                // message are kept in one place.
                if (selectedPath.Length > 170)
                {
                    throw new PathTooLongException();
                }
            }
            catch (PathTooLongException)
            {
                string message =
                    string.Format(
                        DataBaseLocalizationDictionary.
                            СлишкомДлинныйПутьДоРасположенияБазыДанных_0_РазместитеБазыДанныхБлижеККорнюДиска_.GetLocalizedString(),
                        selectedPath);
                _messageBox.Show(message,
                    DataBaseLocalizationDictionary.ОшибкаУстановкиКаталога.GetLocalizedString(),
                    MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            var isTypePathChanged = false;

            if (isLocal)
            {
                DbFolderSettings.DirDest = selectedPath;
            }
            else
            {
                // The flag passed to OpenGlobalDataBase is true only when the remote folder
                // actually changed. Choosing a local folder always passes false.
                if (IsDifferentPaths(selectedPath, DbFolderSettings.RemoteDirDest))
                {
                    isTypePathChanged = true;
                }
                DbFolderSettings.RemoteDirDest = selectedPath;
            }

            DbFolderSettings.IsRemote = !isLocal;

            _glbDbLoader.OpenGlobalDataBase(isTypePathChanged);
        }

        /// <summary>
        /// True when the old path is null or empty. Otherwise both paths are made absolute,
        /// lowercased and stripped of trailing backslashes before comparing. Example: "D:\Db\"
        /// against "d:\db" gives false. Path.GetFullPath throws on a null or invalid new path.
        /// </summary>
        public static bool IsDifferentPaths(string newPath, string oldPath)
        {
            return string.IsNullOrEmpty(oldPath) || Path.GetFullPath(newPath).ToLower().TrimEnd('\\') != Path.GetFullPath(oldPath).ToLower().TrimEnd('\\');
        }

        #endregion

        /// <summary>
        /// The settings folder must be stored first, because the settings file path is built from
        /// it.
        /// </summary>
        public void LoadDbDirDestination(string settingsFolder)
        {
            _settingFolder = settingsFolder;
            LoadDbDirDestinationFromSettingFile();
        }
        /// <summary>
        /// Reads DbDirDestanation.xml as a table and uses its first row as the folder settings. An
        /// empty table leaves the current settings untouched. A null row, or one with an empty
        /// DirDest, is replaced by settings pointing at the settings folder and saved. A missing
        /// file gives those defaults without saving. Any exception is swallowed.
        /// </summary>
        void LoadDbDirDestinationFromSettingFile()
        {
            var dirDestFilePath = PathCombiner.Combine(_settingFolder, DbDirDestSettingFile);
            try
            {
                if (File.Exists(dirDestFilePath))
                {
                    var data = TableFile.Open<DirDestClass>(dirDestFilePath);
                    // The result is enumerated at most once, reusing it when it is already a list.
                    var enumerable = data as IList<DirDestClass> ?? data.ToList();
                    if (!enumerable.Any())
                    {
                        return;
                    }

                    DbFolderSettings = enumerable.First();
                    if (DbFolderSettings == null || string.IsNullOrEmpty(DbFolderSettings.DirDest))
                    {
                        DbFolderSettings = new DirDestClass { DirDest = _settingFolder };
                        SaveDbDirDestination();
                    }
                }
                else
                {
                    DbFolderSettings = new DirDestClass { DirDest = _settingFolder };
                }
            }
            catch {}
        }

        /// <summary>
        /// Writes the current settings as a one-row table. It does nothing before
        /// LoadDbDirDestination has set the folder, and write errors are swallowed.
        /// </summary>
        public void SaveDbDirDestination()
        {
            if (string.IsNullOrEmpty(_settingFolder))
            {
                return;
            }

            var dirDestFilePath = PathCombiner.Combine(_settingFolder, DbDirDestSettingFile);
            try
            {
                TableFile.Save(new List<DirDestClass> { DbFolderSettings }, dirDestFilePath);
            }
            catch { }
        }

        /// <summary>
        /// Reads and writes go to the shared folder-settings service rather than a field of this
        /// class.
        /// </summary>
        public DirDestClass DbFolderSettings
        {
            get { return _databaseFolderSettings.DbFolderSettings; }
            set { _databaseFolderSettings.DbFolderSettings = value; }
        }
        private static string DbDirDestSettingFile => "DbDirDestanation.xml";
        
        /// <summary>
        /// One row of the settings table. The ColumnInfo names give the column for each property,
        /// and both paths default to empty.
        /// </summary>
        public class DirDestClass
        {
            string _dirDest = string.Empty;
            string _remoteDirDest = string.Empty;

            [ColumnInfo(Name = "DirDest")]
            public string DirDest
            {
                // The stored value is made absolute each time it is read. A relative path is
                // resolved against the current directory at the moment of reading. An empty or
                // whitespace value stays empty.
                get { return string.IsNullOrWhiteSpace(_dirDest) ? string.Empty : Path.GetFullPath(_dirDest); }
                set { _dirDest = value; }
            }

            [ColumnInfo(Name = "RemoteDirDest")]
            public string RemoteDirDest
            {
                // Normalised the same way as DirDest.
                get
                {
                    return string.IsNullOrWhiteSpace(_remoteDirDest)
                        ? string.Empty
                        : Path.GetFullPath(_remoteDirDest);
                }
                set { _remoteDirDest = value; }
            }

            /// <summary>
            /// Selects which folder is in effect; ChangeDbDirectory sets it to match the folder
            /// just chosen.
            /// </summary>
            [ColumnInfo(Name = "IsRemote")]
            public bool IsRemote { get; set; }
        }

        #endregion

        #region порядок

        /// <summary>
        /// Any new entries are written to the order file before the dialog opens, because Cancel
        /// reloads the table from that file and would otherwise lose them. OK with changes saves
        /// the table and raises the change event. Cancel discards edits by reloading, and any other
        /// result leaves the table as edited.
        /// </summary>
        public void EditDbOrder()
        {
            DbSorter.UpdateSortTable();

            //сохраняем новые элементы, если таковые имеются
            if (DbSorter.SortTable.HasChanges)
            {
                DbSorter.Save(DbOrderPath);
            }

            using (var form = new TreeControlOrderEditorForm())
            {
                //загружаем таблицу
                form.SetOrderTable(DbSorter.SortTable);

                var result = form.ShowDialogOnOwner(_dialogStack);

                //случай ок
                if (result == System.Windows.Forms.DialogResult.OK)
                {
                    if (DbSorter.SortTable.HasChanges)
                    {
                        DbSorter.Save(DbOrderPath);
                        DbSorter.RiseSortTableChanged();
                    }
                    
                }
                else if (result == System.Windows.Forms.DialogResult.Cancel)
                {
                    //загружаем сортировку из файла
                    DbSorter.Load(DbOrderPath);
                }
            }
        }

        #endregion

        #region

        /// <summary>
        /// Any exception while listing gives an empty list instead.
        /// </summary>
        static IEnumerable<string> GetDbFileNamesInFolder(string folder)
        {
            try
            {
                return DbFileExtension.GetDbFilesInDirectory(folder);
            }
            catch
            {
                return new List<string>();
            }
        }

        /// <summary>
        /// Results are concatenated in folder order, so a folder given twice contributes its files
        /// twice.
        /// </summary>
        public static List<string> GetDbFileNamesInFolders(IEnumerable<string> folders)
        {
            var list = new List<string>();
            foreach (var folder in folders)
            {
                list.AddRange(GetDbFileNamesInFolder(folder));
            }

            return list;
        }

        /// <summary>
        /// Walks the tree depth-first and lists each folder holding database files before its
        /// subfolders. Example: a root with files and a child "A" with files gives [root, root\A].
        /// A cancellation request returns what this level has gathered so far. An exception inside
        /// a nested call empties only that subtree, while one at the top level, such as a missing
        /// parent, returns an empty list.
        /// </summary>
        public static List<string> GetFolders(string parentFolder, CancellationTokenSource token = null)
        {
            try
            {
                var folders = new List<string>();
                if (DbFileExtension.IsDbFilesInDirectory(parentFolder))
                {
                    folders.Add(parentFolder);
                }

                foreach (var folder in Directory.GetDirectories(parentFolder))
                {
                    if (token is { IsCancellationRequested: true })
                    {
                        return folders;
                    }
                    if (!string.IsNullOrEmpty(folder))
                    {
                        folders.AddRange(GetFolders(folder, token));
                    }
                }

                return folders.ToList();
            }
            catch
            {
                return new List<string>();
            }
        }
        #endregion

        #endregion

        #region Bll properties


        /// <summary>
        /// Combined with the settings folder, so it is just "DbSort.cfg" in the current directory
        /// before LoadDbDirDestination runs.
        /// </summary>
        private string DbOrderPath
        {
            get { return PathCombiner.Combine(_settingFolder, "DbSort.cfg"); }
        }


        /// <summary>
        /// The first read creates the sorter and loads the order file. The setter replaces the
        /// sorter without loading anything.
        /// </summary>
        public DbSorter DbSorter
        {
            get
            {
                if (_dbSorter == null)
                {
                    _dbSorter = new DbSorter();
                    _dbSorter.Load(DbOrderPath);
                }
                return _dbSorter;
            }
            set { _dbSorter = value; }
        }
        /// <summary>
        /// Stored in the loader, so every holder of that loader sees the same database.
        /// </summary>
        public IDataBase DataBase
        {
            get => _glbDbLoader.DataBase;
            set => _glbDbLoader.DataBase = value;
        }
        public Assembly DbAssembly
        {
            get => _glbDbLoader.DbAssembly;
            set => _glbDbLoader.DbAssembly = value;
        }
        public SynchronizationState SyncState => _glbDbLoader.SyncState;
        public DbComposite DBComposite => _glbDbLoader.DBComposite;
        #endregion

        #region Bll methods
        /// <summary>
        /// Forwards to the loader. Passing true removes local files as the loader defines, as
        /// ChangeDbDirectory does when the remote folder changes.
        /// </summary>
        public void OpenGlobalDataBase(bool deleteLocalFiles = false) => _glbDbLoader.OpenGlobalDataBase(deleteLocalFiles);
        public void RemoveDataBaseInfoRecord(DataBaseInfoRecord record) => _glbDbLoader.RemoveDataBaseInfoRecord(record);
        public IDataBaseInfo GetDataBaseWrapper(IDataSource dataSource) => _glbDbLoader.GetDataBaseWrapper(dataSource);
        public void RefreshDataBaseList() => _glbDbLoader.RefreshDataBaseList();

        public DataBaseInfoRecord OpenDataBase(string path) => _glbDbLoader.OpenDataBase(path);
        #endregion

        #region Bll events
        /// <summary>
        /// Subscriptions are attached straight to the loader's event, so handlers fire on every
        /// reload it performs, not only those started here.
        /// </summary>
        public event EventHandler DataSourcesReloaded
        {
            add => _glbDbLoader.DataSourcesReloaded += value;
            remove => _glbDbLoader.DataSourcesReloaded -= value;
        }
        #endregion
    }
}
