/*
 * Imports spreadsheet rows into one database table and records what happened to each row in side
 * tables. Import skips the header row and pairs each remaining row with an existing object matched
 * on the key column mappings, or with none. Then, inside one update batch and under a progress
 * bar, it creates the missing objects, writes an ImportObjectStatus per row and calls
 * AddConflictFields to copy the mapped values and log conflicting ones as ImportConflictField
 * records. When IgnoreNonConflicted is set, status and conflict rows of updated objects without
 * conflicts are removed again. PreparePairs runs before the status loop because it matches against
 * the table's objects as they are before any new ones are added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Data.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Platform.UI.ProgressBar;
using Prisarix.Reflection;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.Data.ExcelImpoter
{
    /// <summary>
    /// Базовый класс для всех профилей, с помощью которых
    /// будет выполняться импорт данных в базу данных.
    /// </summary>
    internal class DataBaseImportProfile : ImportProfileBase
    {
        /// <summary>
        /// Target table; the data source of its objects also supplies the ImportObjectStatus and
        /// ImportConflictField tables.
        /// </summary>
        private readonly IDataTypedSource _dataTypedSource;

        /// <summary>
        /// Создание профайла-импорта в базу данных.
        /// </summary>
        /// <param name="dts">Таблица в базе данных</param>
        /// <param name="itemType">Тип таблицы</param>
        /// <param name="importer">Импортер</param>
        public DataBaseImportProfile(IDataTypedSource dts, IItemType itemType,
                                     AdvancedExcelImporter importer)
            : base(itemType, importer)
        {
            _dataTypedSource = dts;
        }

        /// <summary>
        /// Основной метод импорта данных в таблицу
        /// </summary>
        /// <param name="rows"></param>
        public override void Import(IEnumerable<IRow> rows)
        {
            IList<ExcelRowDataObjectPair> pairs;
            IDataTypedSource objStatusTable;

            // The cursor setting covers both pairing and processing and is disposed when the using
            // block ends.
            using (CwPlatform.ResolveNotNull<ICursor>().SetCursor(Cursors.Default))
            {
                // Skip(1) drops the header row, so a sheet with three rows yields two pairs.
                pairs = PreparePairs(_dataTypedSource, rows.Skip(1));
                objStatusTable = _dataTypedSource.DataSource.DataTypedSources[typeof(ImportObjectStatus)];
                // Changes are batched between Begin and EndUpdateTypedSources; the finally closes
                // the batch even if processing throws.
                _dataTypedSource.DataSource.BeginUpdateTypedSources();
                try
                {
                    // The maximum is the pair count, and the value advances once per pair whose
                    // status object has the expected type.
                    ProgressShowerCreator.CreateSynchronousInstance(new ProgressBarOptions
                                                                 {
                                                                     HeaderText = DataBaseLocalizationDictionary.Обработка.GetLocalizedString(),
                                                                     ProgressMaximum = pairs.Count
                                                                 }).Start(
                                                                     status =>
                                                                     {
                                                                         foreach (var pair in pairs)
                                                                         {
                                                                             // A status row is created for every pair before the
                                                                             // decision to keep it, and is removed again below
                                                                             // for updates that have no conflicts.
                                                                             var dobj
                                                                                 = objStatusTable.AddNewDataObject();
                                                                             var objStatus =
                                                                                 dobj.Object as ImportObjectStatus;
                                                                             if (objStatus != null)
                                                                             {
                                                                                 objStatus.TableName =
                                                                                     _dataTypedSource.Name;
                                                                                 // A row without a matching object gets a new object
                                                                                 // in the target table and is marked New, while a
                                                                                 // matched row is marked Update. ObjectId is read
                                                                                 // afterwards, so a new row gets the new object's id.
                                                                                 if (pair.DataObject == null)
                                                                                 {
                                                                                     pair.DataObject =
                                                                                         _dataTypedSource.
                                                                                             AddNewDataObject();
                                                                                     objStatus.ObjectStatus =
                                                                                         ImportObjectType.New;
                                                                                 }
                                                                                 else
                                                                                 {
                                                                                     objStatus.ObjectStatus =
                                                                                         ImportObjectType.Update;
                                                                                 }
                                                                                 objStatus.ObjectId =
                                                                                     pair.DataObject.Id;
                                                                                 // Copies the mapped cell values into the object and
                                                                                 // returns the conflict records created for it;
                                                                                 // IsConflicted is true only if one of those records
                                                                                 // names a property exposed by the object.
                                                                                 var conflictRows
                                                                                     = AddConflictFields(dobj as DataObject, pair);
                                                                                 objStatus.IsConflicted
                                                                                     =
                                                                                     AdvancedExcelImporter.
                                                                                         HasAnyVisibleConflictedFields
                                                                                         (pair.DataObject,
                                                                                          conflictRows.Select(
                                                                                              t =>
                                                                                              ((IItemObject)t).Object).
                                                                                              OfType<ImportConflictField
                                                                                                  >());
                                                                                 // Example: with IgnoreNonConflicted on, an updated
                                                                                 // object without conflicts loses its status row and
                                                                                 // all its conflict rows; a new object is kept even
                                                                                 // when it has no conflicts.
                                                                                 if (!objStatus.IsConflicted
                                                                                     && IgnoreNonConflicted
                                                                                     &&
                                                                                     objStatus.ObjectStatus ==
                                                                                     ImportObjectType.Update)
                                                                                 {
                                                                                     objStatusTable.
                                                                                         RemoveDataObject(dobj);
                                                                                     foreach (var row in conflictRows)
                                                                                         row.DataTypedSource.
                                                                                             RemoveDataObject(row);
                                                                                 }
                                                                                 else
                                                                                 {
                                                                                     // Kept rows are saved, and their target object is
                                                                                     // flagged InImport.
                                                                                     dobj.SaveObject(objStatus);
                                                                                     pair.DataObject.InImport = true;
                                                                                 }
                                                                                 status.ProgressValue++;
                                                                             }
                                                                         }
                                                                     });
                }
                finally
                {
                    _dataTypedSource.DataSource.EndUpdateTypedSources();
                }
            }
        }

        /// <summary>
        /// Метод добавления в таблицу ImportExcelObjectField_Current записей таких, которые
        /// не удалось заполнить согласно ImportExcelObjectField – строка экселя, поле базы.
        /// </summary>
        protected List<IDataObject> AddConflictFields(IDataObject dbObject, ExcelRowDataObjectPair pair)
        {
            // Only mappings marked IsInImport are processed, and a mapping whose DataField is not
            // found in the table's fields is skipped.
            var res = new List<IDataObject>();
            var mappingsToImport = ColumnMappings.Where(cm => cm.IsInImport);
            foreach (var mapping in mappingsToImport)
            {
                var columnProperty = _dataTypedSource.DataType.DataFields[mapping.DataField];
                if (columnProperty != null)
                {
                    // This is the status row for the pair, and its ObjectStatus must already be
                    // set, because the New/Update checks below read it.
                    var objStatus = dbObject.Object as ImportObjectStatus;
                    // The old value and its text are taken before SetValue, so the conflict record
                    // keeps the pre-import text.
                    var oldValue = columnProperty.GetValue(pair.DataObject);
                    var oldValueString = columnProperty.GetStringValue(pair.DataObject);
                    var useOldValue = false;
                    object value;
                    if (mapping.GetValue(columnProperty, pair.Row, _dataTypedSource, this, out value)
                        )
                    {
                        // в ImportExcelObjectField_Current добавляется при
                        // следующих условиях
                        // - это Update объект на самом деле что-то меняет
                        // - произошла ошибка конкретного поля
                        if (objStatus.ObjectStatus == ImportObjectType.Update)
                            if (columnProperty.PropertyType.IsEnum && value != null && oldValue != null)
                            {
                                // For updates, enum fields with both values present compare as
                                // Int32. Other fields count as changed when Equals fails in either
                                // direction, so null against a value is a change and null against
                                // null is not.
                                value = (Int32) value;
                                if (!Convert.ToInt32(oldValue).Equals(value))
                                    useOldValue = true;
                            }
                            else if ((oldValue != null && !oldValue.Equals(value))
                                     || (value != null && !value.Equals(oldValue)))
                                useOldValue = true;
                        // A throwing SetValue records a conflict even for new objects, and the
                        // exception itself is dropped. New objects with a valid value produce no
                        // conflict.
                        try
                        {
                            columnProperty.SetValue(pair.DataObject, value);
                        }
                        catch (Exception)
                        {
                            useOldValue = true;
                        }
                    }
                    else
                    {
                        // A value that could not be read counts as a conflict only for updates
                        // that had a non-null old value; the logged new value is then the string
                        // form of null.
                        if (oldValue != null && objStatus.ObjectStatus == ImportObjectType.Update)
                            useOldValue = true;
                        value = null;
                    }
                    if (useOldValue)
                    {
                        // The conflict record stores the raw cell text, the pre-import text and
                        // the new value converted back to a string.
                        var excelValue2 = columnProperty.ConvertToStringValue(value);
                        res.Add(AddConflictValueToTable(pair.DataObject, mapping.DataField,
                            pair.Row.GetValueForColumn ((mapping.Column.ColumnIndex)),
                            oldValueString, excelValue2
                                             ));
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Creates and saves one ImportConflictField row in the same data source as the target
        /// object, linked to it by the object's id and its table name.
        /// </summary>
        private IDataObject AddConflictValueToTable(IDataObject dataObject, string fieldName,
                                                    string value, string oldValue, string newValue)
        {
            var importConflictFieldTypedSource = dataObject.DataSource.DataTypedSources[typeof (ImportConflictField)];
            var dobj = importConflictFieldTypedSource.AddNewDataObject();
            var objStatus = dobj.Object as ImportConflictField;
            if (objStatus != null)
            {
                objStatus.ConflictObjectId = dataObject.Id;
                objStatus.TableName = dataObject.DataTypedSource.Name;
                objStatus.DbFieldName = fieldName;
                objStatus.ExcelValue = value;
                objStatus.OldValue = oldValue;
                objStatus.NewValue = newValue;
            }
            dobj.SaveObject(objStatus);
            return dobj;
        }

        /// <summary>
        /// Метод создает для каждой строки emcel-файла пару
        /// "excel-строка" + "созданный или существующий объект из БД"
        /// </summary>
        protected IList<ExcelRowDataObjectPair> PreparePairs(IDataTypedSource typedSource, IEnumerable<IRow> rows)
        {
            // Key mappings become a dictionary from table field to mapping, so two key mappings on
            // one field make ToDictionary throw. An object matches a row when every key field's
            // string value equals the cell text in the mapped column, and a matched object is
            // removed from the candidates. Example: two rows with the same key get the existing
            // object and null, so the second row becomes a new object. With no key mappings, All
            // is true for every object, so rows take the existing objects in table order.
            typedSource.DataSource.BeginUpdateTypedSources();
            try
            {
                // Working copy of the current objects, so removing matches below does not touch
                // the table.
                var source = new List<IDataObject>(typedSource.DataObjects);
                var keyFields = ColumnMappings.Where(columnDataFieldMapping => columnDataFieldMapping.IsKey).ToDictionary(key => typedSource.DataType.DataFields[key.DataField]);
                var pairs = new List<ExcelRowDataObjectPair>();

                foreach (var row in rows)
                {
                    var dobj = source.Where(dataObject => keyFields.All(key =>
                           key.Key.GetStringValue(dataObject) == row.GetValueForColumn (key.Value.Column.ColumnIndex)))
                           .FirstOrDefault();
                    if (dobj != null)
                        source.Remove(dobj);
                    pairs.Add(new ExcelRowDataObjectPair {DataObject = dobj, Row = row});
                }
                return pairs;
            }
            finally
            {
                typedSource.DataSource.EndUpdateTypedSources();
            }
        }
    }
}
