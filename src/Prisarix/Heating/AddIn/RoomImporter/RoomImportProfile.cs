/*
 * Imports spreadsheet rows onto existing heating room records and records, for each room, which
 * fields differ. Import drops the header row, and PreparePairs matches each remaining row to an
 * existing room by the key columns. AddConflictFields then writes every imported column into the
 * matched room. It lists the fields whose values changed or could not be read or set. The results
 * go into ObjectsToImportCache, which each Import call replaces.
 */
using Guard;
using Prisarix.Data;
using Prisarix.Data.ExcelImpoter;
using Prisarix.Heating.DbObjects;
using Prisarix.Reflection;
using Prisarix.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using ExcelImpoter = Prisarix.Data.ExcelImpoter.AdvancedExcelImporter;

namespace Prisarix.Heating.AddIn.RoomImporter;

internal sealed class RoomImportProfile : ImportProfileBase
{
	#region Variables

	private readonly IReadOnlyList<HeatingRoomRecord> _existingRooms;

	#endregion

	#region Constructors

	public RoomImportProfile(IItemType itemType, AdvancedExcelImporter importer, IReadOnlyList<HeatingRoomRecord> existingRooms) : base(itemType, importer)
	{
		_existingRooms = existingRooms;
	}

	public Dictionary<ImportedObject, List<ImportConflictField>> ObjectsToImportCache { get; set; }

	#endregion

	#region Methods

	public override void Import(IEnumerable<IRow> rows)
	{
		// The first row is skipped as the header. Rows that match no existing room keep a null
		// Object and are dropped by the filter below.
		var pairs = PreparePairs(rows.Skip(1));
		ObjectsToImportCache = new Dictionary<ImportedObject, List<ImportConflictField>>();
		foreach (var pair in pairs.Where(p => p.Object != null).ToList())
		{
			ThrowIf.Variable.IsNull(pair);
			var valueImportStatus = new ImportObjectStatus();
			valueImportStatus.ObjectStatus = ImportObjectType.Update;
			var conflicedFields = AddConflictFields(valueImportStatus, pair);
			valueImportStatus.IsConflicted = ExcelImpoter.HasAnyVisibleConflictedFields(pair.Object, conflicedFields);
			// A room with no differing fields still enters the cache, with an empty conflict list.
			ObjectsToImportCache.Add(new ImportedObject(valueImportStatus, pair.Object), conflicedFields);
		}
	}
	private List<ImportConflictField> AddConflictFields(ImportObjectStatus importObjectStatus, ExcelRowObjectPair pair)
	{
		var conflicedFields = new List<ImportConflictField>();
		foreach (var columnMapping in ColumnMappings.Where(
					cm => cm.IsInImport))
		{
			var newValue = false;
			// Получим значение из свойства нагревательного прибора
			var propertyItem = ItemType.ItemPropertes.FirstOrDefault(prp => prp.Name == columnMapping.DataField);
			if (propertyItem == null)
			{
				continue;
			}
			// Получим конвертированное предварительное значение для принтера из свойства
			var convertedPrintedObject = propertyItem.GetPropertyValue(pair.Object);
			var oldValue = propertyItem.GetStringValue(pair.Object);
			// Получим конвертированное значение из свойства импортируемого объекта
			object convertedImportedObject = null;

			// Если связанная колонка присутствует
			if (columnMapping.GetValue(propertyItem, pair.Row, null, this, out convertedImportedObject))
			{
				// Import marks every pair as an update, so this comparison always runs. For
				// example, stored 20 against imported 20 gives no conflict. Stored 20 against
				// null, or null against 21, is a conflict. Null against null is not.
				if (importObjectStatus.ObjectStatus == ImportObjectType.Update)
				{
					if (propertyItem.PropertyType.IsEnum && convertedImportedObject != null)
					{
						if (!convertedPrintedObject.Equals(convertedImportedObject))
						{
							newValue = true;
						}
					}
					else if (convertedPrintedObject != null && !convertedPrintedObject.Equals(convertedImportedObject) ||
							 convertedImportedObject != null && !convertedImportedObject.Equals(convertedPrintedObject))
					{
						newValue = true;
					}
				}
				try
				{
					// The imported value is written even when it equals the stored one. A value
					// the property rejects is reported as a conflict instead of stopping the
					// import.
					propertyItem.SetPropertyValue(pair.Object, convertedImportedObject);
				}
				catch (Exception)
				{
					newValue = true;
				}
			}
			else
			{
				newValue = true;
				convertedImportedObject = null;
			}

			// Если значения не совпадают
			if (newValue)
			{
				var convertedImportedObjectString = propertyItem.ConvertToStringValue(convertedImportedObject);
				conflicedFields.Add(AddConflictValue(pair.Object as HeatingRoomRecord,
					columnMapping.DataField, pair.Row.GetValueForColumn(columnMapping.Column.ColumnIndex),
					oldValue, convertedImportedObjectString));

			}
		}
		return conflicedFields;
	}

	private ImportConflictField AddConflictValue(HeatingRoomRecord techObject, string fieldName,
		string value, string oldValue, string newValue)
	{
		return new ImportConflictField
		{
			ConflictObjectId = techObject.UnicId,
			DbFieldName = fieldName,
			ExcelValue = value,
			OldValue = oldValue,
			NewValue = newValue
		};
	}

	private IList<ExcelRowObjectPair> PreparePairs(IEnumerable<IRow> rows)
	{
		// With no key mappings, every row matches the first room and counts as a duplicate of the
		// first row, so only that first row is kept.
		var keyFields = ColumnMappings.Where(columnDataFieldMapping => columnDataFieldMapping.IsKey)
				.ToDictionary(key => ItemType.ItemPropertes.FirstOrDefault(prp => prp.Name == key.DataField), key => key);

		var addedRoomsKeys = new HashSet<IRow>();
		var result = new List<ExcelRowObjectPair>();
		foreach (var row in rows)
		{
			var techObject = _existingRooms
				.Where(dataObject => keyFields.All(key => key.Key.GetStringValue(dataObject) == row.GetValueForColumn(key.Value.Column.ColumnIndex)))
				.FirstOrDefault();
			// Key values are compared as strings. When several rows share all key values, only the
			// first of them is kept.
			if (!addedRoomsKeys.Any(addedRow => keyFields.All(key => row.GetValueForColumn(key.Value.Column.ColumnIndex) == addedRow.GetValueForColumn(key.Value.Column.ColumnIndex))))
			{
				addedRoomsKeys.Add(row);
				result.Add(new ExcelRowObjectPair
				{
					Object = techObject,
					Row = row
				});
			}
		}
		return result;
	}
	
	#endregion
}
