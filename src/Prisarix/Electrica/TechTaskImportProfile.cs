/*
 * Imports technical equipment from spreadsheet rows and records which objects are new, updated,
 * deleted or conflicted. Import skips the first row and lets PreparePairs match each other row to
 * existing equipment by the key columns. It then creates fresh equipment for unmatched rows and
 * has AddConflictFields write every imported column into its object, collecting values that differ
 * or fail. Each Import call replaces ObjectsToImportCache with the resulting statuses and conflict
 * lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Data;
using Prisarix.Data.ExcelImpoter;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.Electrica
{
    internal sealed class TechTaskImportProfile : ImportProfileBase
    {
        private readonly IEnumerable<TechnicalEquip> _existingEquip;
        private readonly ITechTaskServiceR2 _techTaskServiceR2;
        public TechTaskImportProfile(IItemType itemType, IEnumerable<TechnicalEquip> existingEquip, AdvancedExcelImporter importer) : base(itemType, importer)
        {
            this._existingEquip = existingEquip;
            // The service is resolved once at construction; Import relies on its TeContainer being
            // a TeContainerR2.
            _techTaskServiceR2 = CwPlatform.ResolveNotNull<ITechTaskServiceR2>();
        }

        /// <summary>
        /// Import fills this only with objects that need attention: conflicted ones, new ones and
        /// deleted ones; clean updates are not listed.
        /// </summary>
        public Dictionary<ImportedObject, List<ImportConflictField>> ObjectsToImportCache { get; set; }

        public override void Import(IEnumerable<IRow> rows)
        {
            // The first row is skipped, so it is treated as the header and never imported.
            IList<ExcelRowObjectPair> pairs = PreparePairs(rows.Skip(1));
            ObjectsToImportCache = new Dictionary<ImportedObject, List<ImportConflictField>>();
            // This list is captured before objects are created below, and it is what later tells
            // New from Update, because afterwards every pair has an Object.
            var pairsWithoutObject = pairs.Where(p => p.Object == null).ToList();
            var teContainerR2 = (TeContainerR2)_techTaskServiceR2.TeContainer;
            foreach (ExcelRowObjectPair pair in pairsWithoutObject)
            {
                var techEquip =teContainerR2.CreateNew();
                pair.Object = techEquip;
                teContainerR2.TempNotImportedTeList.Add(techEquip);
            }
            foreach (ExcelRowObjectPair pair in pairs)
            {
                ImportObjectStatus importObjectStatus = new ImportObjectStatus();
                if (pairsWithoutObject.Contains(pair))
                {
                    importObjectStatus.ObjectStatus = ImportObjectType.New;
                }
                else
                {
                    importObjectStatus.ObjectStatus = ImportObjectType.Update;
                }
                List<ImportConflictField> importConflictFields = AddConflictFields(importObjectStatus, pair);
                importObjectStatus.IsConflicted = AdvancedExcelImporter.HasAnyVisibleConflictedFields(pair.Object, importConflictFields);
                var techEquip = pair.Object as TechnicalEquip;
                // A matched object already marked deleted becomes Deleted, but its conflict fields
                // were still compared as for an update.
                if (techEquip.IsDeleted && !pairsWithoutObject.Contains(pair))
                {
                    importObjectStatus.ObjectStatus = ImportObjectType.Deleted;
                }
                // For example, an Update whose conflict list is empty, or has no field counted as
                // visible, is left out here, although its values were already written into the
                // object.
                if (importObjectStatus.IsConflicted || importObjectStatus.ObjectStatus != ImportObjectType.Update)
                {
                    if (importObjectStatus.ObjectStatus == ImportObjectType.New && techEquip.IsDeleted)
                    {
                        //Не помещаем в кэш новые объекты, которых не мог бы найти алгоритм спответствия, т.е. получается объекты,
                        //выбранные для удаления и одновременно помеченные для загрузки из импорта - они создавались с нуля,
                        //т.е. с IsImported = false и не помеченные на удаление, но помеченные на загрузку - таких неоднозначностей не должно быть
                        continue;
                    }
                    ObjectsToImportCache.Add(new ImportedObject(importObjectStatus, pair.Object), importConflictFields);
                }
            }
        }

        /// <summary>
        /// For each imported column whose DataField names a property of the item type, the old
        /// value and its string form are read before the row's value is set. A field is reported
        /// when the row value cannot be obtained (with a null new value), when setting it throws,
        /// or, for Update only, when it differs from the old value. New objects are therefore
        /// reported only on read or set failure.
        /// </summary>
        private List<ImportConflictField> AddConflictFields(ImportObjectStatus importObjectStatus, ExcelRowObjectPair pair)
        {
            object newPropValue;
            var result = new List<ImportConflictField>();
            foreach (ColumnDataFieldImportProfile columnMapping in ColumnMappings.Where(cm => cm.IsInImport))
            {
                bool isNotTheSame = false;
                var property = ItemType.ItemPropertes.FirstOrDefault(prp => prp.Name == columnMapping.DataField);
                if (property != null)
                {
                    var oldPropValue = property.GetPropertyValue(pair.Object);
                    var oldPropStrValue = property.GetStringValue(pair.Object);
                    if (columnMapping.GetValue(property, pair.Row, null, this, out newPropValue))
                    {
                        if (importObjectStatus.ObjectStatus == ImportObjectType.Update) //сравнить со старым значением в базе
                        {
                            // Enum values are compared through the old value's Equals, and only
                            // when the new value is not null.
                            if (property.PropertyType.IsEnum && newPropValue != null)
                            {
                                if (!oldPropValue.Equals(newPropValue))
                                {
                                    isNotTheSame = true;
                                }
                            }
                            else
                            {
                                // Equality is checked both ways so that a null on either side
                                // still counts: with old null and new "A", "A".Equals(null) is
                                // false, so it is a difference; when both are null there is no
                                // difference.
                                if ((oldPropValue != null && !oldPropValue.Equals(newPropValue)) || (newPropValue != null && !newPropValue.Equals(oldPropValue)))
                                {
                                    isNotTheSame = true;
                                }
                            }
                        }
                        try
                        {
                            property.SetPropertyValue(pair.Object, newPropValue);
                        }
                        catch (Exception)
                        {
                            isNotTheSame = true;
                        }
                    }
                    else
                    {
                        isNotTheSame = true;
                        newPropValue = null;
                    }
                    if (isNotTheSame)
                    {
                        // The new value's string comes from the property, while ExcelValue keeps
                        // the cell text, so both can be shown side by side.
                        var strValue = property.ConvertToStringValue(newPropValue);
                        result.Add(AddConflictValue(pair.Object as TechnicalEquip,
                            columnMapping.DataField,
                            pair.Row.GetValueForColumn(columnMapping.Column.ColumnIndex),
                            oldPropStrValue,
                            strValue));
                    }
                }
            }
            return result;
        }

        private ImportConflictField AddConflictValue(TechnicalEquip techObject, string fieldName, string value, string oldValue, string newValue)
        {
            return new ImportConflictField { ConflictObjectId = techObject.UnicId, DbFieldName = fieldName, ExcelValue = value ,OldValue = oldValue ,NewValue = newValue};
        }

        /// <summary>
        /// Each row is paired with the first existing equipment whose key properties, as strings,
        /// equal the row's key cells, or with null when none matches. A row whose key cells equal
        /// those of an earlier kept row is dropped, so only the first of duplicate keys is
        /// imported. With no key columns, All is true for every comparison, so only the first row
        /// is kept.
        /// </summary>
        private IList<ExcelRowObjectPair> PreparePairs(IEnumerable<IRow> rows)
        {
            var keyFields = ColumnMappings.Where(columnDataFieldMapping => columnDataFieldMapping.IsKey).ToDictionary(key => ItemType.ItemPropertes.FirstOrDefault((prp => prp.Name == key.DataField)));
            var alreadyAddedRows = new HashSet<IRow>();
            var pairs = new List<ExcelRowObjectPair>();
            foreach (IRow row in rows)
            {
                var foundDataObject = _existingEquip.Where(dataObject => keyFields.All(key => key.Key.GetStringValue(dataObject) == row.GetValueForColumn(key.Value.Column.ColumnIndex))).FirstOrDefault();
                var foundSimilarRow = alreadyAddedRows.Where(addedRow => keyFields.All(key => row.GetValueForColumn(key.Value.Column.ColumnIndex) == addedRow.GetValueForColumn(key.Value.Column.ColumnIndex))).FirstOrDefault();
                if (foundSimilarRow == null)
                {
                    alreadyAddedRows.Add(row);
                    pairs.Add(new ExcelRowObjectPair { Object = foundDataObject, Row = row, });
                }
            }
            return pairs;
        }
    }
}
