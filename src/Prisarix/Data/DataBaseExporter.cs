////////////////////////////////////////////////////////////////////////////
// Project: Studio
// Filename: DataBaseExporter.cs
//
// Информация:
// Описывает класс, реализующий интерфейс IDataBaseExporter, тем самым 
// экспортируем некий "экспортируемый" объект и всех его "детей" из одной 
// базы в другую.
//
////////////////////////////////////////////////////////////////////////////

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using Prisarix.Data.Localization;
using static Prisarix.OS;
using Prisarix.Platform.Localization;
using Prisarix.Platform.UI.ProgressBar;
using Prisarix.Reflection;
using Prisarix.Utils;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Utils;

namespace Prisarix.Data
{
    /// <summary>
    /// Класс, реализующий интерфейс IDataBaseExporter.
    /// </summary>
    public class DataBaseExporter : IDataBaseExporter
    {
        #region Поля

        /// <summary>
        /// Словарь для сопоставления объекта и присланного на его место объекта.
        /// </summary>
        private readonly Dictionary<IDataObject, IDataObject> _exportingDict = new Dictionary<IDataObject, IDataObject>();
        #endregion

        #region Конструктор

        /// <summary>
        /// Chains to the main constructor with an empty exportable array, so only the receiver is
        /// set and Export(IDataObject) is the entry point that needs no exportable list.
        /// </summary>
        public DataBaseExporter(IDataSource receiver) : this(new IExportable[0], receiver)
        {        }

        /// <summary>
        /// Экспорт объектов источником данных.
        /// </summary>
        /// <param name="exportable">Экспортируемые объекты.</param>
        /// <param name="receiver">Приемник данных.</param>
        public DataBaseExporter(IExportable[] exportable, IDataSource receiver)
        {
            // Exported is created once here and only appended to by Export(bool), so results of
            // repeated calls on one exporter accumulate.
            Exported = new List<IDataObject>();
            ExportableObjects = exportable;
            Receiver = receiver;
        }
        #endregion

        #region Свойства

    

        /// <summary>
        /// Свойство - экспортируемые объекты.
        /// </summary>
        protected IExportable[] ExportableObjects { get; set; }

        /// <summary>
        /// Свойство, возвращающее приемник для экспорта.
        /// </summary>
        public IDataSource Receiver { get; }

        /// <summary>
        /// Свойство, возвращающее экспортированные объекты.
        /// </summary>
        public List<IDataObject> Exported { get; }
        #endregion

        #region Методы

       

        /// <summary>
        /// Экспортирует дерево объектов, используется в том случае, если
        /// загружены не все объекты.
        /// </summary>
        /// <returns>true - если произошел экспорт.</returns>
        public bool Export(bool silentMode=false)
        {
            // The receiver's typed source for the first exportable's data type must be a
            // DataTypedSource, otherwise an error box is shown and nothing is exported. Only the
            // first exportable's type is checked.
            if (!(Receiver.DataTypedSources[ExportableObjects[0].DataType.Type] is DataTypedSource))
            {
                CwPlatform.ResolveNotNull<IMessageBox>().Show(PlatformLocalizationDictionary.ПриемникНеПредназначенДляСохраненияВыбранныхДанных,
                     PlatformLocalizationDictionary.Экспортирование,
                    MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }
            
            // With more than 25 exportables, the confirmation text lists only the first 25 names
            // and then ", ...".
            bool needToCut = ExportableObjects.Count() > 25;
            // Builds a quoted, comma-separated list. Texts A and B give "A", "B", followed by a
            // trailing separator.
            string collectionNames =
                ExportableObjects.Take(25)
                    .Aggregate(string.Empty, (current, t) => current + $"\"{t.Text}\", ");
            // Cuts from the last ", " onward, so "A", "B", with its trailing separator becomes
            // "A", "B".
            collectionNames = collectionNames.Remove(collectionNames.LastIndexOf(", "));

            if(needToCut)
                collectionNames += ", ...";

            // Returns false when there is no receiver, or when the user answers No outside silent
            // mode; silent mode skips the question entirely.
            if ((Receiver == null) || (!silentMode &&
                                       (CwPlatform.ResolveNotNull<IMessageBox>().Show(
                                           string.Format(DataBaseLocalizationDictionary.ВыУверены_ЧтоХотитеПроизвестиЭкспортирование_0_В__1__
                                           .GetLocalizedString(), collectionNames, Receiver.Text),
                                           PlatformLocalizationDictionary.Экспортирование,
                                           MessageBoxButton.YesNo,
                                           MessageBoxImage.Question) == DialogResult.No)))
                return false;

            // Each exportable expands into its own data objects. Their flattened count becomes the
            // progress maximum, which Exporting advances by one per object.
            var exportableDataObjects = new List<IDataObject>();
            foreach (var exportable in ExportableObjects)
            {
                exportableDataObjects.AddRange(exportable.GetExportableDataObjects());
            }

            IProgressShower progress = ProgressShowerCreator.CreateSynchronousInstance(
                new ProgressBarOptions()
                    {
                        HeaderText = PlatformLocalizationDictionary.Экспортирование.GetLocalizedString(),
                        ProgressMaximum = exportableDataObjects.Count,
                    });

            // Puts the receiver's typed sources into update mode. EndUpdateTypedSources sits in
            // finally, so the receiver leaves this mode even when an export throws.
            Receiver.BeginUpdateTypedSources();
            try
            {
                // The export work runs inside the progress shower's Start callback, which receives
                // the progress state that Exporting updates.
                progress.Start(state =>
                    {
                        IEnumerable<IDataObject> result = Exporting(state, exportableDataObjects);
                        Exported.AddRange(result);
                    });
            }
            finally
            {
                Receiver.EndUpdateTypedSources();
            }

            // True means the user confirmed and the export ran. Objects skipped by the product
            // filter still appear in Exported, as null entries.
            return true;
        }

        /// <summary>
        /// Метод, выполняющий экспорт в главном потоке.
        /// </summary>
        /// <param name="state">The state.</param>
        /// <param name="exportableObjects">Экспортируемые объекты.</param>
        /// <returns>Возвращает экспортированные элементы.</returns>
        private IEnumerable<IDataObject> Exporting(IProgressState state, IEnumerable<IDataObject> exportableObjects)
        {
            // The export time and managed memory are written to trace output;
            // GC.GetTotalMemory(true) forces a collection before the memory is read.
            Stopwatch sw = new Stopwatch();
            sw.Start();
            state.ProgressHeaderText = LocalizationManager.Localize(PlatformLocalizationDictionary.Экспортирование);

            List<IDataObject> exported = new List<IDataObject>();

            foreach (IDataObject exportableObj in exportableObjects)
            {
                // The header names the current top-level object, and Export sets ProgressText for
                // each object it accepts.
                state.ProgressHeaderText = string.Format(DataBaseLocalizationDictionary.Экспортирование__0_.GetLocalizedString(), exportableObj.Text);
                // A null result from the product filter is still added, which keeps one entry per
                // input object.
                exported.Add(Export(exportableObj, state));
                state.ProgressValue++;
            }

            sw.Stop();
            Trace.WriteLine($"DataBase Export Time:{sw.Elapsed}; Memory:{(GC.GetTotalMemory(true))/1024L}KB");

            return exported.ToArray();
        }

        /// <summary>
        /// Экспортирует объект и его "детей" из одного объекта в другой.
        /// </summary>
        /// <param name="dataObject">Экспортируемый объект.</param>
        /// <returns>Дескриптор на экспортированый объект.</returns>
        public IDataObject Export(IDataObject dataObject)
        {
            // Single-object entry point: there is no progress state, no confirmation and no
            // BeginUpdateTypedSources bracket, but it uses the same product filter and the same
            // mapping dictionary as the batch path.
            return Export(dataObject, null);
        }

        
        /// <summary>
        /// Экспортирует объект и его "детей" из одного объекта в другой.
        /// </summary>
        /// <param name="dataObject">Экспортируемый объект.</param>
        /// <param name="progressState">Состояние прогресса экспортирования.</param>
        /// <returns>Дескриптор на экспортированый объект.</returns>
        private IDataObject Export(IDataObject dataObject, IProgressState progressState)
        {
            if (dataObject == null)
                return null;

            IDataObject result = null;

            bool needToExport = true;

            // Objects from tables listed in AddIn.FiltredTables are exported only when their
            // ProductCode equals AddIn.ProductCode. Any other object from those tables is skipped
            // and yields null.
            if (AddIn.FiltredTables.Contains(dataObject.DataTypedSource.Name) && (dataObject.ProductCode != AddIn.ProductCode))
            {
                needToExport = false;
            }

            if (needToExport)
            {
                if(progressState!=null)
                {
                    progressState.ProgressText = dataObject.Text;
                }

                result = ExportInternal(dataObject, progressState);
            }

            return result;
        }

        /// <summary>
        /// Метод инициирующий выполнение экспорта объекта, осуществляет сопоставления созданного объекта
        /// и его экспортируемдвойника.
        /// </summary>
        /// <param name="dataObject">Экспортируемый объект.</param>
        /// <param name="state">Состояние прогресса.</param>
        /// <returns>Экспортированный объект.</returns>
        private IDataObject ExportInternal(IDataObject dataObject, IProgressState state)
        {
            // The counterpart is created in the receiver's typed source for the object's data
            // type.
            IDataTypedSource receiverlist = Receiver.DataTypedSources[dataObject.DataType];

              
            //Если объект существует то не экспортируем его 
            IDataObject result = null;

            // Receiver updates are switched off while the counterpart is built, and the finally
            // sets them back to true.
            Receiver.IsUpdatable = false;
            try
            {
                // If a counterpart already exists, it is returned as it is. That happens when the
                // object is already in the receiver, was mapped earlier by this exporter, or
                // matches by field values and parents. This early return also skips the field copy
                // and the kit export below.
                IDataObject exist = IsExist(dataObject);
                if(exist!=null)
                    return exist;

                // A new empty object is added and its changes accepted before any field is copied.
                result = receiverlist.AddNewDataObject();
                receiverlist.AcceptChanges();

                // The pair is registered before any relations are copied. When a parent, child or
                // list item leads back to this object, IsExist then finds it in the dictionary and
                // returns this new object instead of creating another.
                _exportingDict.Add(dataObject, result);
                

                // Read-only primitive fields keep the new object's own value.
                foreach (var field in dataObject.DataType.DataFieldsPrimitive)
                {
                    if (!field.IsReadOnly)
                    {
                        if (field.IsLazyLoad)
                        {
                            // Lazy-loaded fields are moved as raw SQL values without going through
                            // the field accessor; this requires the result to be a DataObject.
                            var data = dataObject.GetSqlValue(field.Name);
                            ((DataObject)result).SetSqlValue(field.Name, data);
                        }
                        else
                        {
                            

                            var value = field.GetValue(dataObject);

                            // A null value on a field with a default takes the default, converted
                            // when its type differs from the property type. For example, an int
                            // default on a long property becomes a long through
                            // Convert.ChangeType.
                            if (field.HasDefaulValue && value == null)
                            {
                                value = field.DefaultValue;
                                if (value.GetType() != field.PropertyType)
                                    try
                                    {
                                        value = Convert.ChangeType(value, field.PropertyType);
                                    }
                                    catch (Exception)
                                    {
                                        // If the conversion fails, the field is not set and the
                                        // loop moves on to the next field.
                                        continue;
                                    }
                            }
                            
                            field.SetValue(result, value);

                        }
                    }
                }

                // Virtual parents are skipped. Each real parent is exported or matched first, and
                // its counterpart is set on the result, so the result points at an object in the
                // receiver.
                foreach (DataFieldParent field in dataObject.DataType.DataFieldsParent)
                {
                    if(field.IsVirtualParent)
                        continue;

                    IDataObject dataObjectParent = field.GetParentData(dataObject);
                    if (dataObjectParent != null)
                    {
                        // This calls ExportInternal directly, so the product filter in Export does
                        // not apply to parents, children or list items.
                        IDataObject parent = ExportInternal(dataObjectParent, state);
                        field.SetParentData(result, parent);
                    }
                }

                // Every element of a non-virtual child collection is exported or matched, and the
                // resulting list replaces the result's children.
                foreach (DataFieldChild field in dataObject.DataType.DataFieldsChildren)
                {
                    if(field.IsVirtualChildren)
                        continue;

                    var newChildren = (field.GetValue(dataObject) as IList).Cast<object>().Select(child => child as IDataObject).Select(childDataObject => ExportInternal(childDataObject, state)).ToList();

                    field.SetValue(result, newChildren);
                }

                // List fields take the same path as child fields, but they are skipped by their
                // own virtual flag.
                foreach (DataFieldList field in dataObject.DataType.DataFieldsList)
                {
                    if (field.IsVirtualList)
                        continue;

                    var list = (field.GetValue(dataObject) as IList).Cast<object>().Select(objFromList => objFromList as IDataObject).Select(dataObjectFromList => ExportInternal(dataObjectFromList, state)).ToList();

                    field.SetValue(result, list);
                }

                //копируем файлы, которые привязанны к объектам в таблицах
                foreach (IDataFieldFileReference field in dataObject.DataType.DataFieldsFileReference)
                {

                    // The path value is always copied to the result. For non-fixed paths, the
                    // referenced file is also copied between the folders kept next to each
                    // database.
                    var value = field.GetValue(dataObject);

                    if (!string.IsNullOrEmpty(value as string))
                    {
                        if (!field.IsFixedPath) //Только у привязанных файлов
                        {
                            //Если файл
                            string sourcePath = Path.GetDirectoryName(((IDataSourceProvider)dataObject).DataSource.Path);
                            string namePackedSource = Path.GetFileNameWithoutExtension(((IDataSourceProvider)dataObject).DataSource.Path);
                            // The source file lies in a folder next to the source database, named
                            // after the database file without its extension. For a database
                            // D:\db\a.mdb and a value img\p.png, the folder is D:\db\a and the
                            // file is D:\db\a\img\p.png, joined with PathCombiner.
                            string subFolderSource = PathCombiner.Combine(sourcePath, namePackedSource);
                            string fullSource = PathCombiner.Combine(subFolderSource, value as string);


                            string directoryReceiver = Path.GetDirectoryName(Receiver.Path);
                            string namePackedBckp = Path.GetFileNameWithoutExtension(Receiver.Path);
                            // The receiver side uses the same layout, so a receiver D:\out\b.mdb
                            // gives the target D:\out\b\img\p.png.
                            string subFolderBackup = PathCombiner.Combine(directoryReceiver, namePackedBckp);
                            string fullBackup = PathCombiner.Combine(subFolderBackup, value as string);

                            // The file is copied only if the source exists. Missing folders are
                            // created, and a destination file that is already there is kept.
                            if (File.Exists(fullSource))
                            {
                                string directory = Path.GetDirectoryName(fullBackup);

                                if (!Directory.Exists(directory))
                                    Directory.CreateDirectory(directory);

                                if (!File.Exists(fullBackup))
                                    File.Copy(fullSource, fullBackup, true);
                            }
                        }
                    }
                    // The value is assigned even when no file was copied.
                    field.SetValue(result, value);
                }
            }
            finally
            {
                Receiver.IsUpdatable = true;
            }

            // This runs after the copy, and only for a newly created counterpart. A wrapped DbKit
            // has its kit exported into the new object's kit, and the result's KitStructure field,
            // if the type has one, is set to the new kit's Structure.
            DbKit kit = dataObject.Object as DbKit;

            if (kit != null)
            {
                DbKit newKitItem = result.Object as DbKit; 
                ExportKitInternal(kit, newKitItem, state);
                dataObject.DataType.DataFieldsPrimitive["KitStructure"]?
                    .SetValue(result, newKitItem.Structure);
            }

            return result;
        }

        /// <summary>
        /// Returns the receiver-side counterpart of dataObject, or null. The checks run in this
        /// order: an object already in the receiver is returned itself, then the mapping dictionary
        /// is consulted, and last a search by field values and parents is made.
        /// </summary>
        private IDataObject IsExist(IDataObject dataObject)
        {
            if (dataObject == null)
                return null;

            if (dataObject.DataSource == Receiver)
                return dataObject;

            // Проверка на уже существующие данные 
            if (_exportingDict.TryGetValue(dataObject, out var exportedObject))
                return exportedObject;
                
            // The cast requires the receiver's typed source for this type to be a DataTypedSource,
            // because its DataTable is the one searched.
            var collection = (DataTypedSource)Receiver.DataTypedSources[dataObject.DataType];
            
            var filter = GetExistFilter(dataObject);

            var exist = new List<IDataObject>();
            try
            {
                
                // Rows matching the GetExistFilter expression are selected, and each CustomDataRow
                // gives its DataObject. An empty filter makes Select return every row, so parents
                // alone then decide.
                DataRow[] rows = collection.DataTable.Select(filter);

                if (rows != null && rows.Length > 0)
                {
                    exist.AddRange(
                        rows
                        .OfType<DataObject.CustomDataRow>()
                        .Select(customRow => customRow.DataObject));
                }
            }
            catch(Exception exc)
            {
                // A failing filter is logged with its text and counts as no match, so a new object
                // gets created.
                ExceptionLogger.Log(exc, $"Filter = {filter}");
            }

            // Objects that already serve as export targets are not matched again here, so two
            // source objects do not land on one receiver object.
            exist = exist.Where(obj => !_exportingDict.ContainsValue(obj)).ToList();

            // Among the value matches, the first one whose parents agree with the source's parents
            // wins. IsSameParents calls back into IsExist, so each parent is matched before the
            // child is accepted.
            var related = exist.Select(obj => new{isExist = IsSameParents(dataObject, obj), obj = obj}).ToList();
            return related.Where(a=>a.isExist).Select(a=>a.obj).FirstOrDefault();
        }

        /// <summary>
        /// True when every non-private parent of the source has a receiver counterpart equal to the
        /// candidate's same parent; a null source parent adds no condition. For example, if source
        /// parent P maps to P' but the candidate's parent is Q', the result is false.
        /// </summary>
        private bool IsSameParents(IDataObject sourceDataObj, IDataObject destDataObj)
        {
            bool isSame = true;
            foreach (DataFieldParent field in sourceDataObj.DataType.DataFieldsParent)
            {
                if(field.IsPrivateRef) //Подробно см. Тэг:Private
                    continue;

                IDataObject sourceParent = field.GetParentData(sourceDataObj);

                if (sourceParent != null)
                {
                    var destParent = IsExist(sourceParent);
                    if (destParent != null)
                    {
                        IDataObject destObjParent = field.GetParentData(destDataObj);

                        if (destParent != destObjParent)
                            isSame = false;
                    }
                    else
                        isSame = false;
                }
            }
            return isSame;
        }

        /// <summary>
        /// Возвращает фильтр, по которому будет осуществляться поиск в таблице объектов,
        /// если данный объект существует выдается сообщение о существовании.
        /// </summary>
        /// <param name="dataObject">Фильтруемый объект.</param>
        /// <returns>Соответствующий фильтр.</returns>
        private static string GetExistFilter(IDataObject dataObject)
        {
            // Builds a DataTable.Select expression that joins "Name = value" terms with AND. A
            // string Title x'y and an int Count 3 give Title = 'x''y' AND Count = 3. The result is
            // empty when no field qualifies.
            var result = string.Empty;
            #region  Формирование фильтра
            try
            {
                foreach (IDataFieldPrimitive field in dataObject.DataType.DataFieldsPrimitive)
                {
                    // Lazy, read-only and dependent fields, and KitStructure, take no part in
                    // matching.
                    if (!field.IsLazyLoad && !field.IsReadOnly && !field.IsDependent && field.Name != "KitStructure")
                    {
                        object value = field.GetValue(dataObject);

                        // Value-type and enum fields holding null are left out, as are Image
                        // fields. A null string still takes part, as IS NULL.
                        if ((!field.PropertyType.IsEnum || value != null) &&
                            (!field.PropertyType.IsValueType || (value != null)) &&
                            (field.PropertyType != typeof (Image)))
                        {
                            if (!string.IsNullOrEmpty(result))
                                result += " AND ";

                            // CwColor is compared through its string form from Converter and is
                            // then quoted like a string.
                            if (field.PropertyType == typeof (CwColor))
                                value = Converter.ToString((CwColor) value);

                            if (field.PropertyType == typeof (string) || field.PropertyType == typeof (CwColor))
                            {
                                // Single quotes are doubled, as the expression syntax requires
                                // inside quoted literals.
                                var rawValue = value as string;
                                if (rawValue == null)
                                    result += field.Name + " IS NULL";
                                else
                                    result += field.Name + " = '" + rawValue.Replace("'", "''") + "'";
                            }
                            else
                            {
                                // float and decimal use "." as the decimal separator whatever the
                                // culture, and double uses "G" with the same separator, so 0.5
                                // stays 0.5 and never becomes 0,5.
                                if (value is float || value is decimal)
                                {
                                    var nfi = new System.Globalization.NumberFormatInfo {NumberDecimalSeparator = "."};
                                    value = string.Format(nfi, "{0}", value);
                                }
                               
                                if(value is double)
                                {
                                    var nfi = new System.Globalization.NumberFormatInfo {NumberDecimalSeparator = "."};
                                    value = ((double) value).ToString("G",nfi);
                                }

                                // DateTime is wrapped in # and written in invariant culture with
                                // seven fractional digits.
                                if (value is DateTime)
                                    value = "#" + ((DateTime) value).ToString("yyyy-MM-ddTHH:mm:ss.fffffff", System.Globalization.CultureInfo.InvariantCulture) + "#";

                                // An enum is written as its integer value, so a member with value
                                // 2 becomes 2.
                                if (value is Enum)
                                    value = Convert.ToInt64(value).ToString(System.Globalization.CultureInfo.InvariantCulture);
                                
                                // Other types are inserted in their default string form, without
                                // quotes.
                                result += $"{field.Name} = {value}";
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // Any exception is logged, and the terms built so far are returned.
                ExceptionLogger.Log(exc);
            }
            #endregion

            return result;
        }

        /// <summary>
        /// Осуществляет экспорт кита (набора объектов) из одного объекта в другой.
        /// </summary>
        /// <param name="kit">Экспортируемый кит.</param>
        /// <param name="newKitItem">Кит - приемник.</param>
        /// <param name="state">Состояние прогресса длительной операции.</param>
        private void ExportKitInternal(DbKitItem kit, DbKitItem newKitItem, IProgressState state)
        {
            // Copies the kit's own properties first and then rebuilds its children, which recurse
            // back here.
            ExportOwnStruct(kit, newKitItem, state);
            ExportChildren(kit, newKitItem, state);
        }

        /// <summary>
        /// Производит экспорт собственной структуры кита (не путать с экспортом детей).
        /// </summary>
        /// <param name="kit">Экспортируемый кит.</param>
        /// <param name="newKitItem">Кит - приемник.</param>
        /// <param name="state">Состояние прогресса длительной операции.</param>
        private void ExportOwnStruct(DbKitItem kit, DbKitItem newKitItem, IProgressState state)
        {
            // Only properties carrying a DatabaseSerializable attribute are handled, and the first
            // attribute's PropertyType decides how.
            foreach (PropertyInfo pi in kit.GetType().GetProperties())
            {
                DatabaseSerializableAttribute[] attrs = ReflectionHelper.GetDatabaseSerializableAttribute(pi);
                if(attrs.Length == 0)
                    continue;

                DbSerializablePropertyType tag = attrs[0].PropertyType;

                switch (tag)
                {
                    // Raw values are copied only when the property is writable.
                    case DbSerializablePropertyType.Raw:
                        if(!pi.CanWrite)
                            continue;
                        object valueSet = pi.GetValue(kit, null);
                        pi.SetValue(newKitItem, valueSet, null);
                        continue;

                    // The value is copied when writable. The objects that the property's converter
                    // reports as dependent are then exported through Export, so they exist in the
                    // receiver; their results are not stored. Without such a converter, only the
                    // copy happens.
                    case DbSerializablePropertyType.DependentValue:
                        object value = pi.GetValue(kit, null);
                        if (pi.CanWrite)
                        {
                            pi.SetValue(newKitItem, value, null);
                        }

                        IDbPrimitiveGroupFieldConverter converter = ReflectionUtils.GetReflectionConvertor(pi) as IDbPrimitiveGroupFieldConverter;
                        if(converter == null)
                            continue;

                        converter.GetDependentObjects(kit, value).ToList().ForEach(dataObject=>Export(dataObject, state));
                        break;

                    // The referenced object is looked up by DbId in the kit's own data source and
                    // exported. The new kit's property is then set to the exported object's
                    // wrapped Object; if the lookup or the export gives null, nothing changes.
                    case DbSerializablePropertyType.DependentObject:
                        IDbIdProvider dependentDataObject = pi.GetValue(kit, null) as IDbIdProvider;

                        if (dependentDataObject != null)
                        {
                            IDataObject oldOb = kit.DataSource.DataTypedSources[dependentDataObject.GetType()]?.GetDataObject(dependentDataObject.DbId);

                            if (oldOb != null)
                            {
                                IDataObject exportedDataObject = Export(oldOb, state);

                                if (exportedDataObject != null)
                                    pi.SetValue(newKitItem, exportedDataObject.Object, null);
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Инициализирует экспорт детей кита (набора объектов) из одного объекта в другой.
        /// </summary>
        /// <param name="kit">Экспортируемый кит.</param>
        /// <param name="newKitItem">Кит - приемник.</param>
        /// <param name="state">Состояние прогресса длительной операции.</param>
        private void ExportChildren(DbKitItem kit, DbKitItem newKitItem, IProgressState state)
        {
            // Children are rebuilt only when the new kit item reports NeedLoadChildren, and its
            // existing children are cleared first.
            if(!newKitItem.NeedLoadChildren)
                return;

            newKitItem.Children.Clear();
            foreach (var item in kit.Children)
            {
                // Children that are not DbKitItem are dropped.
                if(!(item is DbKitItem))
                    continue;

                DbKitItem child = item as DbKitItem;

                // Each new child has the same runtime type and is made with a parameterless
                // constructor. It is added to the parent before its own contents are exported.
                DbKitItem newChild = Activator.CreateInstance(child.GetType()) as DbKitItem;
                if(newChild == null)
                    continue;

                newKitItem.Children.Add(newChild);
                ExportKitInternal(child, newChild, state);

            }
        }

        /// <summary>
        /// Производит экспорт кита (набора объектов) из одного объекта в другой.
        /// </summary>
        /// <param name="kit">Экспортируемый кит.</param>
        /// <param name="newKitItem">Кит - приемник.</param>
        /// <param name="dest">Приемник экспорта.</param>
        public static void ExportKit(DbKitItem kit, DbKitItem newKitItem, IDataSource dest)
        {
            // Uses a throwaway exporter with a fresh mapping dictionary and no progress, so
            // mappings are not shared with any other export.
            var exporter = new DataBaseExporter(new IExportable[0], dest);
            exporter.ExportKitInternal(kit, newKitItem, null);
        }

        #endregion
    }
}
