/*
 * Defines the database record for a stored DWG drawing and an Excel import strategy that fills
 * such records from files on disk. The record keeps its drawing bytes behind a shared lazy-load
 * property and caches their size for display in kilobytes. A CategoryChanging handler can veto a
 * category change; otherwise CategoryChanged and PropertyChanged fire. The import strategy turns a
 * cell of newline-separated file names into a list of records. It reuses an existing record with
 * the same name and byte length or creates a new one, and remembers each resolved name by object
 * id until the next InitializeStrategy.
 */
#region Using

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Extensions;
using Prisarix.Data.ExcelImpoter;
using Prisarix.Data.ExcelImpoter.ImportStrategies;
using Prisarix.Data.ExcelImpoter.ImportStrategies.Common;
using Prisarix.Data.Forms.Design;
using Prisarix.Data.LazyLoad;
using Prisarix.Data.Localization;
using static Prisarix.OS;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Wpf.PropertyGrid.Editors;

#endregion

namespace Prisarix.Data.DbObjects
{
    /// <summary>
    ///     Класс БД для файлов Dwg
    /// </summary>
    [DataType(Text = DataBaseLocalizationDictionary.Dwg_Файлы, Initializator = typeof(DbDwgFileInit))]
    public class DbDwgFiles : ICategoryProvider, INotifyPropertyChanged, IDbIdProvider, SpecExtraEquipmentEditor.INotSpecExtraEquipment
    {
        #region Поля

        /// <summary>
        /// Cached byte length of DwgFile. A value of 0 means not yet measured, so DwgSize
        /// recomputes it on its next read.
        /// </summary>
        private double _dwgSize;
        private string _category;
        /// <summary>
        /// Field name used to find the drawing property among the data type's primitive fields,
        /// here, in DbDwgFileInit and in the import strategy.
        /// </summary>
        public const string DwgFileField = "DwgFile";

        #endregion

        #region Свойства

        /// <summary>
        ///     Ленивая загрузка Dwg
        /// </summary>
        public static DbDwgFileLazyLoadProperty LazyLoadDwg { get; } = new(DwgFileField, null);

        /// <summary>
        ///     Dwg файл
        /// </summary>
        [PropertyOrder(2)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.DwgФайл, Category = "DWG",
            LazyLoad = true, IsEditableInGroup = false, EditorType = typeof(DbDwgFileEditor), TypeConverter = typeof(DwgTypeConverter))]
        public byte[] DwgFile
        {
            // Reads and writes are delegated to the one static LazyLoadDwg instance shared by all
            // records, passing this record.
            get => LazyLoadDwg.GetValue(this);
            set
            {
                LazyLoadDwg.SetValue(this, value);
                // Resets the cached size so that DwgSize measures the new bytes instead of showing
                // the old length.
                _dwgSize = 0;
            }
        }

        /// <summary>
        ///     Размер Dwg
        /// </summary>
        [PropertyOrder(3)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Размер, Category = PlatformLocalizationDictionary.DataBase, ReadOnly = true,
            IsEditableInGroup = false)]
        public string DwgSize
        {
            get
            {
                // Measures only while the cache is near zero and bytes exist. A null or empty
                // drawing leaves it at 0, so the check repeats on every read.
                if (_dwgSize.EqualsWithEpsilon(0, 1e-5) && DwgFile != null)
                {
                    _dwgSize = DwgFile.Length;
                }

                // Converts bytes to kilobytes rounded to two places and inserts the number into
                // the localized template, e.g. 3584 bytes gives 3584 / 1024 = 3.5.
                return string.Format(Platform.Localization.LocalizationManagerExtension.GetLocalizedString(DataBaseLocalizationDictionary._0_кб), DoubleParser.ToString(Math.Round(_dwgSize / 1024, 2), null));
            }
        }

        /// <summary>
        ///     Имя Dwg файла
        /// </summary>
        [PropertyOrder(1)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Name, Main = true, Category = PlatformLocalizationDictionary.DataBase)]
        [UsedImplicitly]
        public string Text { get; set; }

        /// <summary>
        ///     Описание файла
        /// </summary>
        [PropertyOrder(2)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Описание, Category = PlatformLocalizationDictionary.DataBase,
            EditorType = typeof(MultilineEditor))]
        [UsedImplicitly]
        public string Description { get; set; }

        /// <summary>
        ///     Категория в дереве
        /// </summary>
        [PropertyOrder(3)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Категория, Category = PlatformLocalizationDictionary.DataBase, TypeConverter = typeof(DbCurrentFieldValueListConverter<string>))]
        public string Category
        {
            get => _category;
            set
            {
                // The new value is assigned and notifications are raised only if no
                // CategoryChanging handler set Cancel.
                if (InvokeCategoryChanging())
                {
                    _category = value;
                    InvokeCategoryChanged();
                }
            }
        }

        #endregion

        #region Реализация ICategoryProvider

        /// <summary>
        ///     Событие, вызываемое перед изменением категории
        /// </summary>
        public event CancelEventHandler CategoryChanging;

        /// <summary>
        ///     Нотифицирование о том, что категория изменяется
        /// </summary>
        public bool InvokeCategoryChanging()
        {
            var args = new CancelEventArgs();
            CategoryChanging?.Invoke(this, args);
            // True when no handler cancelled, including when no handler is attached.
            return !args.Cancel;
        }

        /// <summary>
        ///     Событие, вызываемое после изменения категории
        /// </summary>
        public event EventHandler CategoryChanged;

        /// <summary>
        ///     Нотифицирование об изменении категории
        /// </summary>
        public void InvokeCategoryChanged()
        {
            CategoryChanged?.Invoke(this, EventArgs.Empty);
            // The specific event is followed by PropertyChanged for Category.
            InvokePropertyChanged(nameof(Category));
        }

        #endregion

        #region Реализация IDbIdProvider

        public int DbId { get; set; }

        #endregion

        #region Реализация INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        public void InvokePropertyChanged(string propName)
        {
            var args = new PropertyChangedEventArgs(propName);
            PropertyChanged?.Invoke(this, args);
        }

        #endregion

        #region Методы

        public override string ToString()
        {
            return Text;
        }

        #endregion
    }

    /// <summary>
    ///     Стратегия поиска Dwg файлов
    /// </summary>
    [ExcelImportStrategy]
    public sealed class DwgFilesImportStrategy : FilesFromFolderImportStrategy
    {
        #region Поля

        /// <summary>
        /// Maps a file name to the id of the record resolved for it. It is static, so all strategy
        /// instances share it, and only InitializeStrategy empties it.
        /// </summary>
        private static readonly Dictionary<string, int> _dwgCash = new();

        #endregion

        #region Свойства

        public override string StrategyName => DataBaseLocalizationDictionary.ПоискDwgФайлов.GetLocalizedString();

        public override string StrategyDescription => DataBaseLocalizationDictionary.ИщетDwgВУказаннойПапке.GetLocalizedString();

        #endregion

        #region Методы

        public override void InitializeStrategy(ColumnDataFieldImportProfile column, IImportProfileBase importProfileBase)
        {
            base.InitializeStrategy(column, importProfileBase);
            // Clears the name cache so that ids from an earlier import run are not reused.
            _dwgCash.Clear();
        }

        /// <summary>
        /// Always returns true. Names whose file does not exist are skipped, so the list may be
        /// empty.
        /// </summary>
        public override bool GetValue(IColumnImportStrategyParams strategyParams, out object value)
        {
            value = new List<IDataObject>();
            var result = (List<IDataObject>)value;
            var typesSource = strategyParams.TypedSource.DataSource.DataTypedSources[typeof(DbDwgFiles)];
            var column = strategyParams.Row.Columns[strategyParams.ColumnIndex];
            // A cell may hold several names, one per line, and blank lines are dropped: a.dwg and
            // b.dwg with an empty line between them yield two names.
            var fileNames = column.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            for (var i = 0; i < fileNames.Length; i++)
            {
                var fileName = fileNames[i];
                if (_dwgCash.ContainsKey(fileName))
                {
                    // A name already resolved in this run, in this cell or an earlier one, maps to
                    // the same record through its cached id.
                    result.Add(typesSource.GetDataObject(_dwgCash[fileName]));
                }
                else
                {
                    // Names are resolved relative to the inherited DirectoryPath.
                    var filePath = PathCombiner.Combine(DirectoryPath, fileName);
                    // Missing files are not cached, so the same name is checked on disk again each
                    // time it appears.
                    if (File.Exists(filePath))
                    {
                        var dwg = File.ReadAllBytes(filePath);
                        // An existing record matches when its Text equals the file name and its
                        // stored drawing has the same byte length. The contents are not compared.
                        var dataObject = typesSource.DataObjects.FirstOrDefault(dataObj =>
                        {
                            DbDwgFiles dbDwgFiles = dataObj.Object as DbDwgFiles;
                            return dbDwgFiles.Text == fileName && dbDwgFiles.DwgFile != null && dbDwgFiles.DwgFile.Length == dwg.Length;
                        });

                        if (dataObject == null)
                        {
                            // With no match, a new record is created, and its drawing and name are
                            // set through the field descriptors, as in DbDwgFileInit.
                            dataObject = typesSource.AddNewDataObject();
                            var dwgFileProperty = (IItemProperty)dataObject.DataType.DataFieldsPrimitive[DbDwgFiles.DwgFileField];
                            dwgFileProperty.SetValue(dataObject, dwg);
                            var textProperty = (IItemProperty)dataObject.DataType.DataFieldsPrimitive["Text"];
                            textProperty.SetValue(dataObject, fileName);
                        }

                        result.Add(dataObject);
                        // Add cannot collide here because this branch runs only when the name is
                        // not yet cached.
                        _dwgCash.Add(fileName, dataObject.Id);
                    }
                }
            }

            return true;
        }

        #endregion
    }
}
