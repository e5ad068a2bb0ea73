/*
 * Reviews, accepts and rolls back a database import. After an import, ShowResult rebuilds two
 * caches from the ImportConflictField table and opens a dialog listing every object that has an
 * ImportObjectStatus record, grouped by table. Accepting checked objects drops their status,
 * conflict and FieldOldValue records and keeps current values. Rolling back restores saved old
 * values for updated objects and deletes added ones. Conflict resolution writes the chosen string
 * value and deletes the conflict record, first saving its old value for updated objects. Bulk
 * operations run inside BeginUpdateTypedSources/EndUpdateTypedSources with a synchronous progress
 * bar.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Prisarix.Common.Guard;
using Prisarix.Data.ExcelImpoter.ImportedObjectEditing;
using Prisarix.Data.Localization;
using static Prisarix.OS;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Platform.UI.ProgressBar;
using Prisarix.Reflection;
using Prisarix.Studio.Core;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.Data.ExcelImpoter
{
    /// <summary>
    /// Импорт данных формата Excel
    /// </summary>
    public sealed class AdvancedExcelDataBaseImporter : AdvancedExcelImporter
    {
        /// <summary>
        /// Maps each conflict record to the IDataObject row that stores it in the conflict table,
        /// so RemoveConflictedField can delete that row. It is null until
        /// SubstitudeImageProviderForConflictedFields runs, so conflict removal needs that call to
        /// happen first.
        /// </summary>
        private Dictionary<ImportConflictField, IDataObject> _conflictedFieldsToDataObjectCache;

        /// <summary>
        /// Table the import targets; it is passed to the import profile and its data source's
        /// conflict table is read when the caches are built.
        /// </summary>
        private readonly IDataTypedSource _dataTypedSource;
        /// <summary>
        /// Data source that holds the status and conflict tables used by the accept dialog and by
        /// ClearAdditionalInfo.
        /// </summary>
        private readonly IDataSource _dataSource;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="dts"></param>
        /// <param name="itemType"></param>
        public AdvancedExcelDataBaseImporter(IDataTypedSource dts, IItemType itemType)
            : base(itemType)
        {
            ThrowIf.Argument.IsNull(dts, "dts");
            _dataTypedSource = dts;
            // The cast throws InvalidCastException if dts does not also implement
            // IDataSourceProvider.
            _dataSource = ((IDataSourceProvider)dts).DataSource;
        }

        /// <summary>
        /// Показ обработанных и несопоставленных записей
        /// </summary>
        /// <param name="menuAttribute"></param>
        private void ShowDirtyImport(AdditionalResolveMenuAttribute menuAttribute)
        {
            // Nothing is shown when there is no status table or it has no rows.
            IDataTypedSource objStatusTable = _dataSource.DataTypedSources[typeof(ImportObjectStatus)];
            if (objStatusTable == null || objStatusTable.DataObjects.Count == 0)
                return;

            var importedDts = new List<ImportedDataTypedSource>();
            EditImportedObjectsWindow form;
            using (CwPlatform.ResolveNotNull<ICursor>().SetCursor())
            {
                // Statuses are grouped by TableName so each target table becomes one
                // ImportedDataTypedSource node with its objects as children.
                var statuses = objStatusTable.DataObjects.Select(dataObj => dataObj.Object as ImportObjectStatus);
                foreach (var group in statuses.GroupBy(ios => ios?.TableName))
                {
                    ThrowIf.Variable.IsNull(group, nameof(group));

                    // Groups whose table name does not resolve to a table are skipped without a
                    // node.
                    var dts = _dataSource.DataTypedSources[group.Key];
                    if (dts == null)
                        continue;

                    var importedDataTypedSource = new ImportedDataTypedSource(dts, this);
                    importedDts.Add(importedDataTypedSource);

                    foreach (var objStatus in group)
                    {
                        // A status whose object no longer exists in the table is not shown and is
                        // left in the status table.
                        var dataObj = dts.GetDataObject(objStatus.ObjectId);
                        if (dataObj != null)
                        {
                            var importedDataObj = new ImportedDataObject(objStatus, dataObj);
                            importedDataTypedSource.Children.Add(importedDataObj);
                        }
                    }
                }

                // The form is built while the wait cursor is set; the dialog itself is shown after
                // the cursor is restored.
                form = new EditImportedObjectsWindow(menuAttribute, this, true);
                form.SetData(importedDts);
            }
            // ShowDialogOnOwner returns a nullable bool, so only an explicit true counts as
            // confirmation; cancelling or closing leaves all records in place.
            if (form.ShowDialogOnOwner(CwPlatform.ResolveNotNull<IDialogStack>()) == true)
            {
                using (CwPlatform.ResolveNotNull<ICursor>().SetCursor())
                {
                    // Begin/End batch the removals that follow; EndUpdateTypedSources runs only if
                    // nothing in between throws.
                    objStatusTable.DataSource.BeginUpdateTypedSources();

                    var statusToRemove = new List<ImportObjectStatus>();
                    foreach (var dts in importedDts)
                    {
                        foreach (var curImportedObjNode in dts.Children)
                        {
                            var importedObj = curImportedObjNode as ImportedDataObject;
                            if (importedObj != null)
                            {
                                // Accepting an object keeps its current values: InImport is
                                // cleared and its saved old values are discarded rather than
                                // restored, so it can no longer be rolled back.
                                if (importedObj.IsChecked == true)
                                {
                                    importedObj.DataObject.InImport = false;
                                    statusToRemove.Add(importedObj.Status);
                                    RemoveOldValuesInfo(importedObj.DataObject);
                                }
                            }
                        }
                    }

                    // Status and conflict records of all accepted objects are removed in a single
                    // pass after the loop.
                    ClearAdditionalInfo(objStatusTable, statusToRemove);
                    objStatusTable.DataSource.EndUpdateTypedSources();
                }
            }
        }

        /// <summary>
        /// Очистка дополнительной информации по импортированным объектам
        /// </summary>
        /// <param name="importedDataObjects"></param>
        internal void ClearAdditionalInfoForImportedObjects(List<ImportedDataObject> importedDataObjects)
        {
            // An empty list returns before BeginUpdateTypedSources, so no End call is needed.
            if (!importedDataObjects.Any())
                return;

            // The data source of the first object is batched for the whole list.
            var dataSource = importedDataObjects[0].DataObject.DataTypedSource.DataSource;
            dataSource.BeginUpdateTypedSources();

            var progress = new ProgressBarOptions
            {
                HeaderText = DataBaseLocalizationDictionary.ОтменаИзменений.GetLocalizedString(),
                ProgressMaximum = importedDataObjects.Count
            };

            var progressShower = ProgressShowerCreator.CreateSynchronousInstance(progress);
            // EndUpdateTypedSources sits in the callback's finally, so it runs even if clearing
            // one object throws out of the loop.
            progressShower.Start(state =>
            {
                try
                {
                    // Iterates a copy of the list; each item advances the progress by one toward
                    // ProgressMaximum.
                    foreach (var importedDataObject in importedDataObjects.ToList())
                    {
                        ClearAdditionalInfoForImportedObject(importedDataObject);
                        state.ProgressValue++;
                    }
                }
                finally
                {
                    dataSource.EndUpdateTypedSources();
                }
            }
            );
        }

        /// <summary>
        ///  Метод, срабатывающий на кнопку отката импорта
        /// </summary>
        /// <param name="root"></param>
        public override void CancelImport(IItemComposite root)
        {
            // Only direct children of root that are ImportedDataObject are rolled back.
            List<ImportedDataObject> importedDataObjects = root.Children.OfType<ImportedDataObject>().ToList();
            ClearAdditionalInfoForImportedObjects(importedDataObjects);
        }

        /// <summary>
        ///  Очистка дополнительной информации
        /// </summary>
        /// <param name="importedDataObject"></param>
        internal void ClearAdditionalInfoForImportedObject(ImportedDataObject importedDataObject)
        {
            IDataObject dataObject = importedDataObject.DataObject;

            IDataTypedSource objStatusTable =
                dataObject.DataSource.DataTypedSources[typeof(ImportObjectStatus)];
            // InImport is cleared before the branch, so it stays cleared even if the cleanup below
            // fails.
            dataObject.InImport = false;

            try
            {
                // Updated objects are restored to their saved values; any other status (such as
                // Add) means the object is deleted. Any exception in either branch is caught and
                // ignored, so the caller's loop goes on to the next object.
                if (importedDataObject.Status.ObjectStatus == ImportObjectType.Update)
                {
                    ClearAdditionalInfoForUpdateObject(importedDataObject);
                }
                else
                {
                     // Removes this object's status record and every conflict record with the same
                     // table name and object id.
                     ClearAdditionalInfo(objStatusTable, new List<ImportObjectStatus>()
                    {
                        importedDataObject.Status
                    });

                    if (ConflictedFieldsCache.ContainsKey(importedDataObject.DataObject))
                        ConflictedFieldsCache.Remove(importedDataObject.DataObject);
                    // The added object itself is removed from its table.
                    importedDataObject.DataObject.DataTypedSource.RemoveDataObject(importedDataObject.DataObject);
                }              
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Rolls back an updated object: conflicts are dropped first, then saved old values are
        /// written back, then its status record is deleted.
        /// </summary>
        private void ClearAdditionalInfoForUpdateObject(ImportedDataObject importedDataObject)
        {
            IDataObject dataObject = importedDataObject.DataObject;

            IDataTypedSource objStatusTable =
                dataObject.DataSource.DataTypedSources[typeof (ImportObjectStatus)];

            // RemoveConflictedField sees an Update status here, so each conflict's OldValue is
            // saved to FieldOldValue before the record is dropped, unless a value for that field
            // was already saved. RestoreObjectFieldsValues then writes those values back.
            if (ConflictedFieldsCache.TryGetValue(dataObject.Object, out List<ImportConflictField> list))
            {
                // A copy is iterated because RemoveConflictedField removes entries from this same
                // list.
                foreach (ImportConflictField conflictField in list.ToList())
                {
                    IDataField field = ((IExportable)dataObject).DataType.DataFields[conflictField.DbFieldName];
                    RemoveConflictedField(dataObject as DataObject, field.Name);
                }

                ConflictedFieldsCache.Remove(dataObject.Object);
            }

            // Must run after the conflict loop so values saved from conflict records are included
            // in the restore.
            RestoreObjectFieldsValues(dataObject);

            //удаляем таблицу со статусом импорта объекта
            IDataObject objectStatus =
                objStatusTable.DataObjects.FirstOrDefault(
                    objStatus => importedDataObject.Status == (ImportObjectStatus)objStatus.Object);
            // The status row is found by comparing its object to importedDataObject.Status with
            // ==.
            if (objectStatus != null)
                objStatusTable.RemoveDataObject(objectStatus);
        }

        /// <summary>
        /// Разрешение конфликта у множества объектов
        /// </summary>
        /// <param name="objList"></param>
        /// <param name="property"></param>
        /// <param name="useNewValue"></param>
        protected internal override void ResolveConflictedFieldForMultipleObject(IEnumerable<IItemObject> objList, PropertyDescriptor property, bool useNewValue)
        {
            // Non-DataObject items are dropped; an empty result returns before any batching
            // starts.
            IEnumerable<DataObject> objects = objList.OfType<DataObject>();
            var dataObjects = objects as IList<DataObject> ?? objects.ToList();
            DataObject objHeader = dataObjects.FirstOrDefault();
            if (objHeader == null)
                return;

            DataTypedSource dataTypedSource = objHeader.DataTypedSource;
            ThrowIf.Variable.IsNull(dataTypedSource, "dataTypedSource");
            dataTypedSource.DataSource.BeginUpdateTypedSources();

            var progress = new ProgressBarOptions
            {
                HeaderText = DataBaseLocalizationDictionary.ПрименениеИзменений.GetLocalizedString(),
                ProgressMaximum = dataObjects.Count()
            };

            var progressShower = ProgressShowerCreator.CreateSynchronousInstance(progress);
            try
            {
                progressShower.Start(state =>
                {
                    // Caches the DataField per DataType so a mixed list looks each field up once
                    // per type; for example, 100 objects of 2 types cost 2 lookups by
                    // property.Name.
                    var typeToField = new Dictionary<DataType, DataField>();

                    foreach (DataObject dataObject in dataObjects)
                    {
                        if (!typeToField.TryGetValue(dataObject.DataType, out var dataField))
                        {
                            dataField = dataObject.DataType.DataFields[property.Name];
                            typeToField.Add(dataObject.DataType, dataField);
                        }

                        // Each object uses the field from its own DataType, found by the
                        // descriptor's name.
                        ResolveConflictedField(dataObject, dataField, useNewValue);
                        state.ProgressValue++;
                    }
                }
                    );
            }
            finally
            {
                dataTypedSource.DataSource.EndUpdateTypedSources();
            }
        }

        /// <summary>
        ///  Установка правильного значения для объекта
        /// </summary>
        /// <param name="dataObj"></param>
        /// <param name="itemProp"></param>
        /// <param name="useNewValue"></param>
        protected internal override void ResolveConflictedField(IItemObject dataObj, IItemProperty itemProp, bool useNewValue)
        {
            // The old/new pair comes from the conflict record that matches the object and the
            // property name.
            ImportConflictField fieldValues = FindConflictedFieldInfo(dataObj.Object, itemProp.Name);

            if (fieldValues != null)
            {
                string value = useNewValue ? fieldValues.NewValue : fieldValues.OldValue;

                // The value is written as a string, so the field's string conversion applies to
                // both the old and the new value.
                itemProp.SetStringValue(dataObj, value);
            }

            // Called even when no record matched, which still recomputes IsConflicted. For an
            // updated object the conflict's OldValue, not the value just written, is what gets
            // saved for rollback.
            RemoveConflictedField(dataObj, itemProp.Name);
        }

        /// <summary>
        /// Удаление конфликтуемых полей из DataObject
        /// </summary>
        /// <param name="itemObject"></param>
        /// <param name="conflictedField"></param>
        protected internal override void RemoveConflictedField(IItemObject itemObject, string conflictedField)
        {
            // Only DataObject items with a non-null Object are handled; objects without a cache
            // entry have no conflicts and are skipped.
            var dataObj = itemObject as DataObject;
            if (dataObj?.Object == null)
                return;

            object item = dataObj.Object;

            if (!ConflictedFieldsCache.TryGetValue(item, out var conflictFieldList))
                return;

            var dataSource = dataObj.DataSource;
            ThrowIf.Variable.IsNull(dataSource, "dataSource");

            // Yields null when the object does not implement IDbIdProvider, which skips both the
            // old-value save and the IsConflicted update.
            var objStatusList = GetConflictedStatus(item as IDbIdProvider, dataObj.DataTypedSource.Name, dataSource);

            ImportConflictField conflictField = conflictFieldList.Find(field => field.DbFieldName == conflictedField);
            if (conflictField != null)
            {
                if (objStatusList != null && objStatusList.ObjectStatus == ImportObjectType.Update)
                {
                    // Saving the pre-import value here lets a later rollback restore the field
                    // even after the conflict record is gone. Added objects need no saved value
                    // because rollback deletes them.
                    SaveOldFieldValue(dataObj, conflictedField, conflictField.OldValue);
                }

                conflictFieldList.Remove(conflictField);
                IDataTypedSource confFieldsDTS = dataSource.DataTypedSources[typeof(ImportConflictField)];

                // The indexer throws KeyNotFoundException if the record is missing from the map,
                // for example when the caches were not built by
                // SubstitudeImageProviderForConflictedFields.
                IDataObject conflictedDataObject = _conflictedFieldsToDataObjectCache[conflictField];
                _conflictedFieldsToDataObjectCache.Remove(conflictField);

                // The conflict record is removed from the list, from the map and from the conflict
                // table, so all three stay in step.
                confFieldsDTS.RemoveDataObject(conflictedDataObject);
            }

            // IsConflicted is recomputed from the remaining entries, so the flag clears once the
            // last visible conflict is removed.
            if (objStatusList != null)
                objStatusList.IsConflicted = HasAnyVisibleConflictedFields(dataObj, conflictFieldList);
        }

        /// <summary>
        /// Удаление конфликтуемых полей из DataObject
        /// </summary>
        /// <param name="objects"></param>
        /// <param name="conflictedField"></param>
        protected internal override void RemoveConflictedFields(IEnumerable<IItem> objects, string conflictedField)
        {
            // The same field name is removed from every DataObject; the first object's data source
            // is batched for all of them.
            var dataObjects = objects.OfType<DataObject>().ToList();

            DataObject header = dataObjects.FirstOrDefault();
            if (header == null)
                return;

            DataTypedSource dataTypedSource = header.DataTypedSource;
            ThrowIf.Variable.IsNull(dataTypedSource, "dataTypedSource");
            dataTypedSource.DataSource.BeginUpdateTypedSources();

            var progress = new ProgressBarOptions
            {
                HeaderText = DataBaseLocalizationDictionary.ПрименениеИзменений.GetLocalizedString(),
                ProgressMaximum = dataObjects.Count()
            };

            var progressShower = ProgressShowerCreator.CreateSynchronousInstance(progress);

            try
            {
                // EndUpdateTypedSources sits in the finally outside Start, so it runs even if
                // Start itself throws.
                progressShower.Start(state =>
                {
                    foreach (DataObject dataObject in dataObjects)
                    {
                        RemoveConflictedField(dataObject, conflictedField);
                        state.ProgressValue++;
                    }
                }
                    );
            }
            finally
            {
                dataTypedSource.DataSource.EndUpdateTypedSources();
            }
        }

        //--------------PRIVATE-----------------

        private ImportObjectStatus GetConflictedStatus(IDbIdProvider obj, string tableName, DataSource dataSource)
        {
            // Returns the status of the object's table whose ObjectId equals the object's DbId, or
            // null if there is none.
            if (obj == null)
                return null;

            var objStatusList =
                from dataObj in dataSource.DataTypedSources[typeof(ImportObjectStatus)].DataObjects
                select dataObj.Object as ImportObjectStatus
                into status
                where status != null && status.ObjectId == obj.DbId && status.TableName == tableName
                select status;

            // When several statuses share the id and table name, only the first one is used.
            return objStatusList.FirstOrDefault();
        }


        /// <summary>
        /// Сохранение старых значений полей 
        /// </summary>
        /// <param name="importedDataObjects"></param>
        /// <param name="fieldName"></param>
        protected internal override void SaveCurrentFieldsValues(IEnumerable<ImportedObject> importedDataObjects, string fieldName)
        {
            // The list is materialized once, so counting and iterating do not enumerate the input
            // twice.
            var importedObjects = importedDataObjects as IList<ImportedObject>
                ?? importedDataObjects.ToList();

            var curImportObject = importedObjects.FirstOrDefault() as ImportedDataObject;
            if (curImportObject == null)
                return;

            curImportObject.DataObject.DataTypedSource.DataSource.BeginUpdateTypedSources();

            var progress = new ProgressBarOptions
            {
                HeaderText = DataBaseLocalizationDictionary.СохранениеЗначений.GetLocalizedString(),
                ProgressMaximum = importedObjects.Count()
            };

            var progressShower = ProgressShowerCreator.CreateSynchronousInstance(progress);
            try
            {
                progressShower.Start(state =>
                {
                    foreach (ImportedDataObject importedDataObject in importedObjects.Cast<ImportedDataObject>())
                    {
                        // Fields that are still in conflict are skipped; their old value is saved
                        // from the conflict record when that record is removed.
                        if (!IsPropertyConflicted(importedDataObject.DataObject.Object, fieldName))
                        {
                            SaveCurrentFieldValue(importedDataObject, fieldName);
                        }

                        state.ProgressValue++;
                    }
                }
                    );
            }
            finally
            {
                curImportObject.DataObject.DataTypedSource.DataSource.EndUpdateTypedSources();
            }
        }

        private void SaveCurrentFieldValue(ImportedDataObject importedDataObject, string fieldName)
        {
            var status = importedDataObject.Status;
            // Added objects keep no old values because rollback deletes them; a null status still
            // proceeds to the save.
            if (status != null && status.ObjectStatus == ImportObjectType.Add)
                return;

            IDataObject dataObject = importedDataObject.DataObject;
            // The current value is read through the field's string form, matching the string that
            // SetStringValue writes back on restore.
            string value =
                ((IDataField)((IExportable)dataObject).DataType.DataFields[fieldName]).GetStringValue(dataObject);

            SaveOldFieldValue(dataObject, fieldName, value);
        }

        private void SaveOldFieldValue(IDataObject dataObject, string fieldName, string value)
        {
            IDataTypedSource oldFieldValDTS =
                dataObject.DataSource.DataTypedSources[typeof(FieldOldValue)];
            // Checks for a saved value for the same table, object id and field name.
            bool alreadyExists = oldFieldValDTS.DataObjects.Any(oldValueDataObject =>
            {
                var obj = oldValueDataObject.Object as FieldOldValue;
                return obj.TableName == dataObject.DataTypedSource.Name &&
                        obj.ObjectId == dataObject.Id &&
                        obj.DbFieldName == fieldName;
            });
            // The first saved value wins: if "10" was saved and the field later becomes "12", a
            // second save is skipped and rollback restores "10".
            if (alreadyExists)
                return;

            // A new row is added, its FieldOldValue object is filled in, and then it is saved.
            var curField = (IItemObject)oldFieldValDTS.AddNewDataObject();
            var updatedObj = curField.Object as FieldOldValue;
            if (updatedObj != null)
            {
                updatedObj.ObjectId = dataObject.Id;
                updatedObj.TableName = dataObject.DataTypedSource.Name;
                updatedObj.DbFieldName = fieldName;
                updatedObj.OldValue = value;
            }
            curField.SaveObject(updatedObj);
        }

        private IEnumerable<IDataObject> FindOldFieldValuesObjects(IDataObject dataObject)
        {
            IDataTypedSource oldFieldValDTS =
                dataObject.DataSource.DataTypedSources[typeof(FieldOldValue)];

            // A FieldOldValue row belongs to an object when its TableName and ObjectId match that
            // object.
            var query = from oldValueDataObject in oldFieldValDTS.DataObjects
                        let obj = oldValueDataObject.Object as FieldOldValue
                        where obj.TableName == dataObject.DataTypedSource.Name &&
                              obj.ObjectId == dataObject.Id
                        select oldValueDataObject;

            // The query is deferred; callers copy it to a list before removing rows, because
            // removal changes the DataObjects collection being queried.
            return query;
        }

        private void RestoreObjectFieldsValues(IDataObject dataObject)
        {
            IDataTypedSource oldFieldValDTS =
                dataObject.DataSource.DataTypedSources[typeof(FieldOldValue)];

            IEnumerable<IDataObject> oldFieldValObjects = FindOldFieldValuesObjects(dataObject);
            // Materialized once so both loops see the same rows, and every value is written back
            // before any row is deleted.
            IList<IDataObject> oldFieldValueList =
                oldFieldValObjects as IList<IDataObject>
                    ?? oldFieldValObjects.ToList();

            //восстановление значения поля
            foreach (IDataObject fieldValuesObj in oldFieldValueList)
            {
                var obj = fieldValuesObj.Object as FieldOldValue;
                ((IDataField)((IExportable)dataObject).DataType.DataFields[obj.DbFieldName]).SetStringValue(dataObject, obj.OldValue);
            }

            //удаление таблиц с информацией об изменениях данного объекта
            foreach (IDataObject oldFieldValObject in oldFieldValueList.ToList())
            {
                // Rows are removed after the restore, so a later rollback of the same object finds
                // nothing to restore.
                oldFieldValDTS.RemoveDataObject(oldFieldValObject);
            }
        }

        /// <summary>
        /// Discards saved old values without restoring them; used when an import is accepted.
        /// </summary>
        private void RemoveOldValuesInfo(IDataObject dataObject)
        {
            IDataTypedSource oldFieldValDTS =
                dataObject.DataSource.DataTypedSources[typeof(FieldOldValue)];

            IEnumerable<IDataObject> oldFieldValObjects = FindOldFieldValuesObjects(dataObject);

            //удаление таблиц с информацией об изменениях данного объекта
            foreach (IDataObject oldFieldValObject in oldFieldValObjects.ToList())
            {
                oldFieldValDTS.RemoveDataObject(oldFieldValObject);
            }
        }

        /// <summary>
        /// Removes the given statuses and the conflict records of their objects. For example,
        /// statuses (A, 5) and (A, 7) build {A: [5, 7]}, and a conflict record with TableName A and
        /// ConflictObjectId 7 is removed.
        /// </summary>
        private void ClearAdditionalInfo(IDataTypedSource objStatusTable, List<ImportObjectStatus> objStatusToRemove)
        {
            //<tableName, список objId>
            var importedObjs = new Dictionary<string, List<int>>();

            //удаление объектов из таблицы статусов
            IEnumerable<IDataObject> objToRemoveFromStatusTable =
                from objStatus in objStatusTable.DataObjects
                where objStatusToRemove.Contains((ImportObjectStatus)objStatus.Object)
                select objStatus;

            // Statuses are matched with List.Contains, so equality is the ImportObjectStatus
            // type's own; the query is copied to a list before rows are removed.
            foreach (IDataObject objectStatus in objToRemoveFromStatusTable.ToList())
            {
                RemoveObjectStatus(objStatusTable, importedObjs, objectStatus);
            }

            //удаление конфликтовавших полей
            IDataTypedSource conflictDataField = _dataSource.DataTypedSources[typeof(ImportConflictField)];
            // The conflict table is read from _dataSource and copied to a list so rows can be
            // removed while looping.
            foreach (IDataObject dataObject in conflictDataField.DataObjects.ToList())
            {
                var confField = (ImportConflictField)dataObject.Object;
                if (importedObjs.TryGetValue(confField.TableName, out var confFieldsList) &&
                    confFieldsList.Contains(confField.ConflictObjectId))
                {
                    conflictDataField.RemoveDataObject(dataObject);
                }
            }
        }

        private static void RemoveObjectStatus(IDataTypedSource objStatusTable,
            Dictionary<string, List<int>> importedObjs, IDataObject objectStatus)
        {
            // Records the status's table and object id so the conflict pass can match on them;
            // duplicate ids are simply added again.
            var status = (ImportObjectStatus)objectStatus.Object;
            if (!importedObjs.ContainsKey(status.TableName))
                importedObjs[status.TableName] = new List<int>();

            importedObjs[status.TableName].Add(status.ObjectId);

            objStatusTable.RemoveDataObject(objectStatus);
        }

        private void SubstitudeImageProviderForConflictedFields(IDataTypedSource typedSource)
        {
            // Both caches are rebuilt from scratch on every call, so entries from an earlier
            // import are dropped.
            _conflictedFieldsToDataObjectCache = new Dictionary<ImportConflictField, IDataObject>();
            ConflictedFieldsCache = new Dictionary<object, List<ImportConflictField>>();

            IDataSource dataSource = typedSource.DataSource;
            ThrowIf.Variable.IsNull(dataSource, "dataSource");

            IDataTypedSourceCollection dataTypedSources = dataSource.DataTypedSources;
            ThrowIf.Variable.IsNull(dataTypedSources, "dataTypedSources");

            IDataTypedSource confFieldsDTS = dataTypedSources[typeof(ImportConflictField)];
            ThrowIf.Variable.IsNull(confFieldsDTS, "conflictedFieldsDts");

            IDataObjectCollection conflictedDataObjects = confFieldsDTS.DataObjects;
            ThrowIf.Variable.IsNull(conflictedDataObjects, "conflictedDataObjects");
            // Every conflict record must resolve to an existing table, row and owner object; any
            // missing link throws, and the caches may be left partly filled.
            foreach (IDataObject obj in conflictedDataObjects)
            {
                ThrowIf.Variable.IsNull(obj, "dataObject");

                var curField = (IItemObject)obj;
                var conflictedField = curField.Object as ImportConflictField;

                string objTableName = conflictedField.TableName;
                ThrowIf.Variable.IsNull(objTableName, "tableName");

                // TableName is used as the key into DataTypedSources, and ConflictObjectId as the
                // row id inside that table.
                IDataTypedSource dts = dataTypedSources[objTableName];
                ThrowIf.Variable.IsNull(dts, "dts");

                IDataObject conflictedObject = dts.GetDataObject(conflictedField.ConflictObjectId);
                ThrowIf.Variable.IsNull(conflictedObject, "conflictedObject");

                object fieldOwner = ((IItemObject) conflictedObject).Object;
                ThrowIf.Variable.IsNull(fieldOwner, "fieldOwner");

                // The owner object is the key under which RemoveConflictedField and
                // ClearAdditionalInfoForUpdateObject later look up the conflicts in
                // ConflictedFieldsCache.
                AddFieldToCache(fieldOwner, conflictedField, ConflictedFieldsCache);

                // Adding the same record twice throws ArgumentException from Dictionary.Add.
                _conflictedFieldsToDataObjectCache.Add(conflictedField, obj);
            }
        }

        /// <summary>
        /// Создание профиля настроек для структуры БД
        /// </summary>
        /// <returns></returns>
        public override ImportProfileBase CreateImportProfile()
        {
            // The profile is built for the target table and item type and is tied to this
            // importer.
            return new DataBaseImportProfile(_dataTypedSource, ItemType, this);
        }

        /// <summary>
        /// переопределение метода показа результатов импорта с добавлением возможности отката
        /// </summary>
        protected override void ShowResult()
        {
            // The caches must exist before the dialog opens, because resolving conflicts from its
            // menu depends on them.
            SubstitudeImageProviderForConflictedFields(_dataTypedSource);
            var menu = new AdditionalResolveMenuAttribute(this);
            ShowDirtyImport(menu);
        }

        /// <summary>
        /// Путь к шаблону
        /// </summary>
        protected override string ConfigTemplatePath => PathCombiner.Combine(SettingsDirectory, "DBImportTemplate.config");

        /// <summary>
        /// Templates are read from the Settings folder under the program installation directory.
        /// </summary>
        private static string SettingsDirectory => PathCombiner.Combine(CwPlatform.ResolveNotNull<IDirectories>().ProgramInstallation, "Settings");
    }
}
