/*
 * Represents one database file as a tree item that the editor can show and edit without keeping
 * the database open. Name, description, catalog and the two flags are cached in fields and
 * refilled from the data source each time it is opened. Every setter first writes to DataSource,
 * which may reopen the file, and then updates the cache. The source is held only weakly and is
 * reloaded from DbFile when it has been collected or closed. Each read of DataSource restarts an
 * idle timer whose tick closes the source again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Threading;
using Prisarix.Kit;
using Prisarix.Platform;
using Prisarix.Platform.UI;
using Prisarix.Studio.Localization;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Utils;
using Prisarix.Wpf.PropertyGrid.Editors;
using Prisarix.Data.Localization;
using Prisarix.Data.DataBaseMager;
using Prisarix.Reflection;
using Prisarix.Utils;

namespace Prisarix.Data
{
    public sealed class DataBaseInfoRecord : ItemComposite, IDataBaseInfo
    {
        #region Fields

        /// <summary>
        /// A weak reference, so the record does not keep the source alive; once it is collected,
        /// the DataSource getter loads a new one from DbFile.
        /// </summary>
        private WeakReference _dataSource;

        private string _dbName;

        private string _dbDescription;

        private string _dbCatalog;

        private bool _hideEmptyTables;

        private bool _isEnableEditMultypleObjects;

        /// <summary>
        /// Created by the first SetUnloadTimer call and disposed by CloseUnloadTimer; its callback
        /// runs on a thread-pool thread, not the UI thread.
        /// </summary>
        private Timer _unloadTimer;

        /// <summary>
        /// Resolved once in the constructor; its DbAssembly is the assembly that LoadDataSource
        /// passes to CreateDataSource.
        /// </summary>
        private readonly DataBaseMager.IGlbDbLoader _glbDbLoader;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// When isUnloading is false the idle unload timer is never started, so an opened source
        /// stays open until CloseDataSource. isReadOnly marks a record of a database that the
        /// editor shows but does not change (one of the shared folder).
        /// </summary>
        public DataBaseInfoRecord(bool isUnloading = true, bool isReadOnly = false)
        {
            IsUnloadingSource = isUnloading;
            IsReadOnly = isReadOnly;
            IsCategorized = true;
            _glbDbLoader = CwPlatform.ResolveNotNull<DataBaseMager.IGlbDbLoader>();
        }

        /// <summary>
        /// Nothing reads DataSource here, so the idle timer is not started until the first read.
        /// </summary>
        public DataBaseInfoRecord(IDataSource source, bool isUnloading = true, bool isReadOnly = false)
            :this(isUnloading, isReadOnly)
        {
            // Must be assigned before FillInfo, which reads the source through CurrentDataSource.
            _dataSource = new WeakReference(source);
            FillInfo();
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Имя базы данных.
        /// </summary>
        [PropertyOrder(1)]
        [Property(Text = PlatformLocalizationDictionary.Название)]
        [ColumnInfo(Name = "DataBaseName", Text = PlatformLocalizationDictionary.Имя, ColumnNumber = 1)]
        public string DbName
        {
            get { return _dbName; }
            set
            {
                // Reading DataSource may open the database file and restarts the idle timer. If
                // the file is missing it returns null and only the cached value changes. The field
                // is set after it, since opening refills the cached values from the file.
                if (DataSource != null)
                    DataSource.Text = value;

                _dbName = value;

                // Only Text is notified, because Text is computed from DbName.
                InvokePropertyChanged("Text");
            }
        }

        /// <summary>
        /// Описание базы данных.
        /// </summary>
        [PropertyOrder(2)]
        [Editor(typeof(MultilineEditor), typeof(System.Windows.FrameworkElement))]
        [Property(Text = PlatformLocalizationDictionary.Описание, EditorType = typeof(MultilineEditor))]
        [ColumnInfo(Name = "DbDescription", Text = PlatformLocalizationDictionary.Описание, ColumnNumber = 3)]
        public string DbDescription
        {
            get { return _dbDescription; }
            set
            {
                if (DataSource != null)
                    DataSource.Description = value;

                _dbDescription = value;
            }
        }

        /// <summary>
        /// Каталог, в котором располагатся база данных.
        /// </summary>
        [PropertyOrder(3)]
        [Property(Text = PlatformLocalizationDictionary.База, Category = StudioKitLocalizationDictionary.Общие, TypeConverter = typeof(DbCatalogValuesProvider<DataBaseInfoRecord>))]
        [ColumnInfo(Name = "DbCatalog", Text = DataBaseLocalizationDictionary.КаталогБазы, ColumnNumber = 5)]
        public string DbCatalog
        {
            get { return _dbCatalog; }
            set
            {
                if (DataSource != null)
                    DataSource.Category = value;
                _dbCatalog = value;

                // Category returns DbCatalog, so the tree is told that the item's category
                // changed.
                OnCategoryChanged();
            }
        }

        /// <summary>
        /// Скрывать пустые таблицы.
        /// </summary>
        [PropertyOrder(4)]
        [Property(Text = DataBaseLocalizationDictionary.СкрытьПустыеТаблицы)]
        [ColumnInfo(Name = "DbHideEmptyTables", Text = DataBaseLocalizationDictionary.СкрыватьПустыеТаблицы_, ColumnNumber = 4)]
        public bool HideEmptyTables
        {
            get { return _hideEmptyTables; }
            set
            {
                if (DataSource != null)
                    DataSource.HideEmptyTable = value;

                _hideEmptyTables = value;
            }
        }

        /// <summary>
        /// Возможность редактирования групп элементов.
        /// </summary>
        [PropertyOrder(5)]
        [Property(Text = DataBaseLocalizationDictionary.РедактированиеГруппЭлементов)]
        [ColumnInfo(Name = "DbHideEmptyTables", Text = DataBaseLocalizationDictionary.РазрешитьРедактированиеГруппОбъектов_, ColumnNumber = 4)]
        public bool IsEnableEditMultypleObjects
        {
            get { return _isEnableEditMultypleObjects; }
            set
            {
                if (DataSource != null)
                    DataSource.IsEnableEditMultypleObjects = value;

                _isEnableEditMultypleObjects = value;
            }
        }
        
        /// <summary>
        /// Относительный путь к консольной базе данных.
        /// </summary>
        [PropertyOrder(6)]
        [Property(Text = DataBaseLocalizationDictionary.ОтносительныйПуть, ReadOnly = true)]
        [ColumnInfo(Name = "DataBasePath", Text = PlatformLocalizationDictionary.Путь, ColumnNumber = 2, ReadOnly = true)]
        public string PathProp
        {
            // Returns DbFile unchanged; it exists only as a read-only column and grid entry.
            get { return DbFile; }
        }

        /// <summary>
        /// Путь к консольной базе данных.
        /// </summary>
        public string DbFile { get; set; }

        private IDataSource CurrentDataSource
        {
            // Null when no source was ever set or when the weak target has been collected.
            get { return _dataSource?.Target as IDataSource; }
        }

        /// <summary>
        /// Источник данных.
        /// </summary>
        public IDataSource DataSource
        {
            get
            {
                var currentDataSource = CurrentDataSource;

                // A source that is still alive but closed, for example by the idle timer, is
                // reloaded as well.
                if (currentDataSource == null || !currentDataSource.IsOpened)
                    currentDataSource = LoadDataSource();

                // Every successful read pushes the unload back by a full period, so a source in
                // steady use is not closed.
                if (currentDataSource != null)
                    SetUnloadTimer();
                
                return currentDataSource;
            }
        }

        /// <summary>
        /// Имя.
        /// </summary>
        public override string Text
        {
            get
            {
                // Example: with DbName empty and DbFile "C:\db\main.db" the text is "main.db";
                // with both empty it is an empty string.
                if (!string.IsNullOrEmpty(DbName))
                    return DbName;

                if (!string.IsNullOrEmpty(DbFile))
                    return Path.GetFileName(DbFile);

                return string.Empty;
            }
        }

        /// <summary>
        /// Значки элемента.
        /// </summary>
        public override IEnumerable<Enum> Images => new List<Enum> { Prisarix.Data.Images.dbN };

        /// <summary>
        /// Категория.
        /// </summary>
        public override string Category
        {
            get { return DbCatalog; }
        }

        #endregion Properties

        #region Methods

        private void FillInfo()
        {
            var dataSource = CurrentDataSource;

            if (dataSource == null)
                return;

            // Values go straight into the fields and bypass the setters, so nothing is written
            // back to the source and no second open is triggered.
            DbFile = dataSource.Path;

            _dbName = dataSource.Text;
             _dbDescription = dataSource.Description;
            _dbCatalog = dataSource.Category;
            _hideEmptyTables = dataSource.HideEmptyTable;

            _isEnableEditMultypleObjects = dataSource.IsEnableEditMultypleObjects;
            OnCategoryChanged();
        }

        private IDataSource LoadDataSource()
        {
            // File.Exists is false for a null or empty path, so a record without DbFile never
            // opens a source.
            if (!File.Exists(DbFile))
                return null;

            var dataSource = AddIn.DataBase.DataModel.CreateDataSource(_glbDbLoader.DbAssembly);
            // The weak reference is replaced before the null check, so a null result also drops
            // the previous target.
            _dataSource = new WeakReference(dataSource);

            if (dataSource == null)
                return null;
            
            // Open has to come before FillInfo, because the cached values are read from the opened
            // file.
            dataSource.Open(DbFile);
            
            FillInfo();

            return dataSource;
        }

        /// <summary>
        /// Закрывает источник данных.
        /// </summary>
        public void CloseDataSource()
        {
            var dataSource = CurrentDataSource;

            // The timer is disposed whether or not a source was open.
            if (dataSource != null && dataSource.IsOpened)
                dataSource.Close();
            
            CloseUnloadTimer();
        }

        private void SetUnloadTimer()
        {
            if (!IsUnloadingSource)
                return;

            // With the default of 900 seconds this is 900000 ms, used as both due time and period,
            // so the check repeats every 15 minutes until the timer is disposed.
            var timerTact = DataSourceUnloadSettings.UnloadStandByTimeInSec * 1000;

            if (_unloadTimer != null)
            {
                // An existing timer is restarted rather than replaced, so at most one timer exists
                // per record.
                _unloadTimer.Change(timerTact, timerTact);
                return;
            }

            _unloadTimer = new Timer(CheckUnload, null, timerTact, timerTact);
        }

        private bool IsUnloadingSource { get; }

        /// <summary>
        /// The database of the record is shown but not changed.
        /// </summary>
        public bool IsReadOnly { get; }

        private void CheckUnload(object state)
        {
            // Checked on each tick, so turning unloading off globally keeps sources open while the
            // timer keeps running.
            if (!DataSourceUnloadSettings.IsUnloadEnabled)
                return;

            try
            {
                // This also disposes the timer, so after an unload the next DataSource read
                // creates a new one.
                CloseDataSource();
            }
            catch (Exception e)
            {
                // Exceptions are logged rather than rethrown, because an unhandled exception on a
                // thread-pool timer callback would end the process.
                ExceptionLogger.Log(e);
            }
        }

        private void CloseUnloadTimer()
        {
            if (_unloadTimer != null)
            {
                // Setting the field to null lets SetUnloadTimer create a new timer on the next
                // read.
                _unloadTimer.Dispose();
                _unloadTimer = null;
            }
        }

        #endregion Methods
    }
}
