/*
 * Fills the shared IDataBase with the database files found in the configured folder.
 * OpenGlobalDataBase reads the folder settings and picks one of two strategies. The local strategy
 * reloads at once on the caller's thread. The remote strategy first optionally deletes local
 * files, then synchronizes, then reloads, all on a background task. Both go through
 * ReloadDataBases: it clears the old records, rebuilds the list from the folder plus the default
 * graphic database, loads each record into DataBase and raises DataSourcesReloaded. The loader and
 * its strategies share SyncState, _syncTask and the lazily created DBComposite. DataBase and
 * DbAssembly are set from outside and must be set before anything is loaded or opened.
 */
using Prisarix.Platform.Platform;
namespace Prisarix.Data.DataBaseMager
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Threading;
    using System.Threading.Tasks;

    using Prisarix.Common.Guard;
    using Prisarix.Data.DbSourceFile;
    using Prisarix.Data.Localization;
    using Prisarix.Extensions;
    using static Prisarix.OS;
    using Prisarix.Platform;
    using Prisarix.Platform.Localization;
    using Prisarix.Platform.PlatformIfaces;
    using Prisarix.Studio;
    using Prisarix.Studio.Core;
    using Prisarix.Studio.Tree;
    using Prisarix.Studio.Utils;
    using Prisarix.Utils;

    /// <summary>
    /// Класс, отвечающий за загрузку баз данных.
    /// </summary>
    [Component]
    internal sealed class GlbDbLoader : IGlbDbLoader
    {
        #region Constructors

        /// <summary>Конструктор.</summary>
        /// <param name="dataBaseFolderSettings">Параметры папки, содержащей БД</param>
        /// <param name="messageBox">Компонент, обеспечивающий диалоги</param>
        /// <param name="directories">Компонент информации о каталогая</param>
        /// <exception cref="ArgumentNullException"> <paramref name="dataBaseFolderSettings"/> </exception>
        public GlbDbLoader(IDatabaseFolderSettings dataBaseFolderSettings, IMessageBox messageBox, IDirectories directories)
        {
            // Each of the three dependencies is checked, not only the settings.
            ThrowIf.Argument.IsNull(dataBaseFolderSettings, nameof(dataBaseFolderSettings));
            ThrowIf.Argument.IsNull(messageBox, nameof(messageBox));
            ThrowIf.Argument.IsNull(directories, nameof(directories));

            _dataBaseFolderSettings = dataBaseFolderSettings;
            _messageBox = messageBox;
            _directories = directories;
        }

        #endregion

        #region Fields

        /// <summary>Задача одновременной загрузки данных</summary>
        private Task _syncTask;

        /// <summary>Состояние синхронизаии</summary>
        private DbComposite _dbComposite;

        /// <summary>Компонент, обеспечивающий диалоги</summary>
        private readonly IMessageBox _messageBox;

        /// <summary>Параметры папки, содержащей БД</summary>
        private readonly IDatabaseFolderSettings _dataBaseFolderSettings;

        /// <summary>Компонент информации о каталогая</summary>
        private readonly IDirectories _directories;

        #endregion

        #region IGlbDbLoader Members

        /// <summary>
        /// Объект общей базы данных.
        /// </summary>
        public IDataBase DataBase { get; set; }

        /// <summary>
        /// Сборка базы данных
        /// </summary>
        public Assembly DbAssembly { get; set; }

        /// <summary>
        /// Загрузить глобальную базу данных в каталоге выбранного пользователем.
        /// </summary>
        public void OpenGlobalDataBase(bool deleteLocalFiles = false)
        {
            // A missing DbAssembly throws before any strategy is built or any state changes.
            if (DbAssembly == null)
            {
                throw new Exception(DataBaseLocalizationDictionary.ОткрытиеБазДанных_НеУстановленаСборкаБазы.GetLocalizedString());
            }

            // DbFolderSettings decides between local and remote loading; a null value throws here.
            DataBaseManager.DirDestClass dbFolderSettings = _dataBaseFolderSettings.DbFolderSettings;

            ThrowIf.Variable.IsNull(dbFolderSettings, nameof(dbFolderSettings));

            LoadDbStrategy loadDbStrategy;
            // Local folders are read in place with no synchronization; any other folder goes
            // through a background synchronization first.
            if (dbFolderSettings.IsRemote == false)
            {
                loadDbStrategy = new LocalLoadDbStrategy(this);
            }
            else
            {
                loadDbStrategy = new RemoteLoadDbStrategy(this, deleteLocalFiles);
            }

            // BeginReload either runs the reload now or defers it until a running synchronization
            // task has finished.
            loadDbStrategy.BeginReload();
        }

        /// <summary>
        /// Перезагрузить список с источниками данных.
        /// </summary>
        /// <param name="needSynchronize"></param>
        /// <param name="loadDbStrategy"></param>
        private void ReloadDataBases(bool needSynchronize, LoadDbStrategy loadDbStrategy)
        {
            // After this call the composite holds only the records built from the current folder
            // scan.
            ReloadDbList(needSynchronize, loadDbStrategy);

            // Cancellation is checked here and again before each database, so a cancelled remote
            // reload stops between databases and never raises DataSourcesReloaded. For the local
            // strategy ReloadIsCancelled is always false.
            if (loadDbStrategy.ReloadIsCancelled)
            {
                return;
            }

            // Iterates over a copy, because LoadDataBase can call RemoveDataBaseInfoRecord, which
            // deletes the record from the composite during the loop.
            foreach (var dbRecord in DBComposite.DbList.ToList())
            {
                if (loadDbStrategy.ReloadIsCancelled)
                {
                    return;
                }

                LoadDataBase(dbRecord);
            }

            // Raised only when every record has been processed without cancellation.
            OnDataSourcesReloaded();
        }

        /// <summary>
        /// Удалить все записи о базах и локальную папку с базами
        /// </summary>
        private void DeleteLocalFiles()
        {
            // Each record is removed first, which closes its data source, and only then is the
            // local folder deleted.
            foreach (var dbRecord in DBComposite.DbList.ToList())
            {
                RemoveDataBaseInfoRecord(dbRecord);
            }

            // Any exception from the recursive delete is swallowed, for example when the folder
            // does not exist, so the reload still runs.
            try
            {
                Directory.Delete(_dataBaseFolderSettings.LocalFolderPath, recursive: true);
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Перезагружает список всех доступных БД в папке
        /// </summary>
        private void ReloadDbList(bool needSynchronize, LoadDbStrategy loadDbStrategy)
        {
            // Runs before synchronization, so a reload cancelled during sync leaves the composite
            // empty.
            ClearDbList();

            if (needSynchronize)
            {
                // Runs only for the remote strategy; the synchronizer gets the same SyncState
                // whose token BeginReload cancels.
                new DataBaseSynchronizer(SyncState, _dataBaseFolderSettings, _messageBox).Synchronize();
            }

            // Stops before the folder scan if synchronization was cancelled.
            if (loadDbStrategy.ReloadIsCancelled)
            {
                return;
            }

            // Scanned names are turned into full paths under DbFolder by AddDbToList.
            foreach (var dbName in GetFileNamesInLocalFolder())
            {
                AddDbToList(dbName);
            }

            // Added after the scan, so it only needs to check for a duplicate of the scanned
            // entries.
            AddDefaultGraphicDbToList();
        }

        /// <summary>Поместить графическую базу по умолчанию в DbList</summary>
        private void AddDefaultGraphicDbToList()
        {
            var defaultGraphicDbFile = DefaultGraphicDbPathHelper.GetPath(_directories);

            // If the default graphic database file is missing, nothing is added.
            if (!File.Exists(defaultGraphicDbFile))
            {
                return;
            }

            // Paths that differ only in letter case count as the same file, so the default
            // database is not listed twice.
            if (DBComposite.DbList.Any(d => string.Equals(d.DbFile, defaultGraphicDbFile, StringComparison.OrdinalIgnoreCase)))
            {
                return;
            }

            // The record is read-only and carries no data source yet; it is registered with
            // DataBase later, in LoadDataBase.
            DBComposite.Add(new DataBaseInfoRecord(isReadOnly: true) { DbFile = defaultGraphicDbFile });
        }

        /// <summary>
        /// Очистить список источников данных.
        /// </summary>
        private void ClearDbList()
        {
            // Records are removed one by one, so each data source is closed and detached from
            // DataBase before the composite is cleared.
            foreach (var dbRecord in DBComposite.DbList.ToList())
            {
                RemoveDataBaseInfoRecord(dbRecord);
            }

            DBComposite.Clear();
        }

        /// <summary>
        /// Удалить запись о базе данных.
        /// </summary>
        /// <param name="record"> Запись</param>
        /// <exception cref="ArgumentNullException"><paramref name="record"/></exception>
        public void RemoveDataBaseInfoRecord(DataBaseInfoRecord record)
        {
            // A null record throws ArgumentNullException.
            ThrowIf.Argument.IsNull(record, nameof(record));

            // The source is closed first; the wrapper lookup below then matches on its path.
            record.CloseDataSource();

            var dataBase = GetDataBaseWrapper(record.DataSource);
            if (dataBase != null)
            {
                // A null DataBase or AllSources is tolerated here, but DataBase must be set,
                // because ExternalSources below is read without a null check.
                DataBase?.AllSources?.Remove(dataBase);
            }

            DataBase.ExternalSources.Remove(record);

            // Removal from the composite is the last step, after DataBase no longer refers to the
            // record.
            DBComposite.DeleteRecord(record);
        }

        /// <summary>
        /// Получить данные для базы базы данных.
        /// </summary>
        /// <param name="dataSource">Источник данных</param>
        public IDataBaseInfo GetDataBaseWrapper(IDataSource dataSource)
        {
            // With no data source there is nothing to match, so the result is null.
            if (dataSource == null)
            {
                return null;
            }

            // Skips null entries and returns the first wrapper whose DbFile equals the source Path
            // with a case-sensitive comparison, or null when none matches.
            return DataBase?.AllSources?.WhereNotNull().FirstOrDefault(w => w.DbFile == dataSource.Path);
        }

        /// <summary>
        /// Добавить базу в список.
        /// </summary>
        /// <param name="dbFileName">Имя базы</param>
        private DataBaseInfoRecord AddDbToList(string dbFileName)
        {
            // The stored DbFile is DbFolder combined with the scanned name; RefreshDataBaseList
            // builds its lookup key the same way.
            var result = new DataBaseInfoRecord(isReadOnly: true)
            {
                DbFile = PathCombiner.Combine(_dataBaseFolderSettings.DbFolder, dbFileName)
            };

            DBComposite.Add(result);
            return result;
        }

        /// <summary>
        /// Загружает все базы данных по запрошенному пути
        /// </summary>
        /// <param name="dbInfo">Информация о базе данных, который необходимо отобразить в дереве</param>
        private void LoadDataBase(DataBaseInfoRecord dbInfo)
        {
            // A record whose DataSource is null is removed again, which undoes its registration in
            // ExternalSources and drops it from the composite.
            if (LoadDataSource(dbInfo) == null)
            {
                RemoveDataBaseInfoRecord(dbInfo);
            }
        }

        /// <summary>
        /// Выполнить загрузку и открытие базы данных.
        /// </summary>
        /// <param name="dbInfo">Инфо</param>
        private IDataSource LoadDataSource(IDataBaseInfo dbInfo)
        {
            var dataSource = dbInfo.DataSource;

            // Registration comes before any null check; the caller undoes it when the returned
            // source is null.
            DataBase.ExternalSources.Add(dbInfo);
            DataBase.AddDataSource(dataSource);

            return dataSource;
        }

        /// <summary>
        /// Открыть базу данных.
        /// </summary>
        /// <param name="path">Путь</param>
        /// <returns><b>DataBaseInfoRecord</b>.</returns>
        /// Запись о базе данных
        /// <exception cref="ArgumentNullException"><b>path</b></exception>
        public DataBaseInfoRecord OpenDataBase(string path)
        {
            // A null path throws ArgumentNullException.
            ThrowIf.Argument.IsNull(path, nameof(path));

            if (DbAssembly == null)
            {
                throw new Exception(DataBaseLocalizationDictionary.ОткрытиеБазДанных_НеУстановленаСборкаБазы.GetLocalizedString());
            }

            // A data source is created from DbAssembly through the data model; if none can be
            // created, null is returned with no message.
            var dataSource = DataBase.DataModel.CreateDataSource(DbAssembly);
            if (dataSource == null)
            {
                return null;
            }

            // Write permission on the file is required even though the record is read-only;
            // without it the user sees an error box and the result is null.
            if (!new UserFileAccessRights(path).Can(System.Security.AccessControl.FileSystemRights.Write))
            {
                _messageBox.Show(DataBaseLocalizationDictionary.НеУдалосьВыполнитьПодключениеКБазеДанных_ОтсутствуетПравоДоступа_.GetLocalizedString(), DataBaseLocalizationDictionary.ОшибкаОткрытияБД.GetLocalizedString(), MessageBoxButton.OK, MessageBoxImage.Error);
                return null;
            }

            string dbFile = path;
            // The extension is lower-cased before the check, so upper-case spellings are accepted
            // too. An unsupported extension throws ArgumentException, and this check runs only
            // after the access check.
            if (!DbFileExtension.IsSupportedExtension(Path.GetExtension(path).ToLower()))
            {
                throw new ArgumentException(path);
            }

            dataSource.Open(dbFile);
            // The display name is the file name without folder or extension.
            dataSource.Text = Path.GetFileNameWithoutExtension(dbFile);

            var dataBaseInfoRecord = new DataBaseInfoRecord(dataSource, isReadOnly: true) { DbFile = dbFile };

            // A file name that is only an extension gives an empty name; DbName from the record is
            // then used.
            if (string.IsNullOrEmpty(dataSource.Text))
            {
                dataSource.Text = dataBaseInfoRecord.DbName;
            }

            // The record goes into DataBase and ExternalSources but is not added to DBComposite
            // here, so ClearDbList does not remove it.
            DataBase.AddDataSource(dataSource);
            DataBase.ExternalSources.Add(dataBaseInfoRecord);
            return dataBaseInfoRecord;
        }

        /// <summary>
        /// Принудительно добавляет в дерево еще не загруженные БД
        /// </summary>
        public void RefreshDataBaseList()
        {
            // Returns without changes while a remote reload task has IsSynchronizing set.
            if (SyncState.IsSynchronizing)
            {
                return;
            }

            foreach (var dbName in GetFileNamesInLocalFolder())
            {
                // Entries are compared with the full stored path, built from the scanned name the
                // same way AddDbToList builds it.
                var dbFile = PathCombiner.Combine(_dataBaseFolderSettings.DbFolder, dbName);
                // This match is case-sensitive, unlike the duplicate check for the default graphic
                // database.
                var info = DBComposite.DbList.FirstOrDefault(d => d.DbFile == dbFile);

                // Only files that have no record yet are added and loaded; records whose files
                // have disappeared stay in the list.
                if (info == null)
                {
                    var dbInfo = AddDbToList(dbName);

                    LoadDataBase(dbInfo);
                }
            }

            // Raised even when no new file was found.
            OnDataSourcesReloaded();
        }

        /// <summary>
        /// Получить имена файлов в локальной папке
        /// </summary>
        /// <returns></returns>
        private IEnumerable<string> GetFileNamesInLocalFolder()
        {
            // Lists the folders under DbFolder, then the database file names in those folders.
            return DataBaseManager.GetDbFileNamesInFolders(DataBaseManager.GetFolders(_dataBaseFolderSettings.DbFolder));
        }

        /// <summary>
        /// Состояние синхронизаии
        /// </summary>
        public SynchronizationState SyncState { get; } = new SynchronizationState();

        /// <summary>Событие загрузки источников данных</summary>
        public event EventHandler DataSourcesReloaded;

        /// <summary>Обработчик события загрузки источников данных</summary>
        private void OnDataSourcesReloaded()
        {
            // Nothing happens when no handler is subscribed.
            DataSourcesReloaded?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Дерево информации о базах данных</summary>
        public DbComposite DBComposite => _dbComposite ?? (_dbComposite = new DbComposite(_dataBaseFolderSettings));

        /// <summary>Дерево информации о базах данных</summary>
        public IItemComposite ItemComposite => DBComposite;

        #endregion

        #region LoadDbStrategy

        /// <summary>
        /// Decides how a reload runs: subclasses supply ContinueReload and can report cancellation
        /// through ReloadIsCancelled.
        /// </summary>
        private abstract class LoadDbStrategy
        {
            protected readonly GlbDbLoader Loader;

            /// <summary>Продолжить загрузку в зависимости от стратегии</summary>
            protected abstract void ContinueReload();

            protected LoadDbStrategy(GlbDbLoader loader)
            {
                // A null loader throws ArgumentNullException.
                ThrowIf.Argument.IsNull(loader, nameof(loader));
                Loader = loader;
            }

            /// <summary>
            /// The only entry point of a strategy, called once by OpenGlobalDataBase.
            /// </summary>
            public void BeginReload()
            {
                var syncState = Loader.SyncState;

                ThrowIf.Variable.IsNull(syncState, nameof(syncState));

                // если выполняется синхронизация -> отменяем ее и продолжаем ДО выполнения
                // иначе -> сразу принимаемся за дело
                if (syncState.IsSynchronizing)
                {
                    // The running synchronization is cancelled, and ContinueReload is queued to
                    // run after _syncTask completes. The caller returns at once, and the reload
                    // then runs on a thread-pool thread.
                    syncState.CancellationToken.Cancel();
                    Task.Factory.ContinueWhenAll(new[]
                                                 {
                                                         Loader._syncTask
                                                 }, tasks => ContinueReload());
                }
                else
                {
                    // With no synchronization running, the reload runs synchronously on the
                    // caller's thread.
                    ContinueReload();
                }
            }

            /// <summary>Загрузка была отменена</summary>
            public virtual bool ReloadIsCancelled => false;
        }

        /// <summary>Стратегия для локальной загрузки баз</summary>
        private sealed class LocalLoadDbStrategy : LoadDbStrategy
        {
            public LocalLoadDbStrategy(GlbDbLoader loader) : base(loader)
            {
            }

            protected override void ContinueReload()
            {
                // No synchronization is done, and cancellation is never reported, so every
                // database is loaded.
                Loader.ReloadDataBases(needSynchronize: false, loadDbStrategy: this);
            }
        }

        /// <summary>Стратегия для загрузки баз из удаленного каталога</summary>
        private sealed class RemoteLoadDbStrategy : LoadDbStrategy
        {
            /// <summary>Удалить локальные файлы</summary>
            private readonly bool _deleteLocalFiles;

            public RemoteLoadDbStrategy(GlbDbLoader loader, bool deleteLocalFiles) : base(loader)
            {
                // When true, the reload task deletes all records and the local folder before
                // synchronizing.
                _deleteLocalFiles = deleteLocalFiles;
            }

            protected override void ContinueReload()
            {
                // выполняем загрузку только после синхронизации
                Loader.SyncState.IsSynchronizing = true;
                // The flag is set before the task starts, so a BeginReload or RefreshDataBaseList
                // that arrives in the meantime sees it. The task is stored so the next BeginReload
                // can wait for it.
                Loader._syncTask = Task.Factory.StartNew(ReloadTask);
            }

            private void ReloadTask()
            {
                try
                {
                    // Deletion happens inside the task, before synchronization copies files back.
                    if (_deleteLocalFiles)
                    {
                        Loader.DeleteLocalFiles();
                    }

                    // Passes this strategy so ReloadDataBases can check the shared cancellation
                    // token.
                    Loader.ReloadDataBases(needSynchronize: true, loadDbStrategy: this);
                }
                finally
                {
                    // Cleared in finally, so an exception in the reload does not leave
                    // IsSynchronizing stuck at true.
                    Loader.SyncState.IsSynchronizing = false;
                }
            }

            /// <summary>
            /// Becomes true once BeginReload has cancelled the token of the shared SyncState.
            /// </summary>
            public override bool ReloadIsCancelled => Loader.SyncState.CancellationToken.IsCancellationRequested;
        }

        #endregion
    }
}
