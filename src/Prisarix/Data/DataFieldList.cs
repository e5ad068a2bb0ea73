/*
 * Implements a many-to-many list through a link table from GetCollectionTable, with "key1", "key2"
 * and, when IsOrdered is set, "index" columns. Normally the owner's Id sits in key1 and the
 * related object's Id in key2. IsVirtualList swaps the two columns and uses the related type's
 * list field of the same Name, so both sides read the same link rows. SetData replaces all of the
 * owner's rows, and GetData resolves the rows back to objects. Both do nothing unless the owner's
 * DataSource is a DataSource.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Platform;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Tree;

namespace Prisarix.Data;

internal class DataFieldList : DataFieldRelation, IDataFieldList
{
	#region Конструктор

	public DataFieldList()
	{
	}

	#endregion

	public override IEnumerable<Enum> Images
	{
		get { return new List<Enum> { Prisarix.Platform.Images.СвязанныйСписок }; }
	}

	// -------------------------------

	public override IList<IDataObject> GetData(IDataObject owner)
	{
		var filter1 = "key1";

		var filter2 = "key2";

		var dataSourceBase = owner.DataSource;

		var dataField = this;

		if (IsVirtualList)
		{
			filter1 = "key2";

			filter2 = "key1";

			// The field's table is selected by its Name on RelationType, so the reverse side reads
			// the link rows written by the forward field.
			dataField = (DataFieldList)RelationType.DataFieldsList[Name];
		}

		var result = new List<IDataObject>();

		// For owner Id 7 on the forward side, the filter is "key1 = 7". The matching rows' key2
		// values are the related Ids.
		var where = $"{filter1} = {owner.Id}";

		if (dataSourceBase is DataSource dataSource)
		{
			var dataTable = dataSource.GetCollectionTable(dataField);

			var rows = dataTable.Select(where);

			foreach (var row in rows)
			{
				// Each link row adds every object of the related typed source whose Id equals the
				// row's other key. If two rows name the same Id, that object appears twice.
				result.AddRange(
					owner
					.DataSource.GetDataTypedSource(RelationType)
					.DataObjects.Where(obj => obj.Id == (int)row[filter2]));
			}

			if (IsOrdered)
			{
				// For each comparison, the comparator scans all fetched rows to find the "index"
				// of both objects. An Id with no matching row counts as index 0.
				CollectionUtills.InsertionSort(result, (o1, o2) =>
				                                       {
					                                       var index1 = 0;

					                                       var index2 = 0;

					                                       foreach (var row in rows)
					                                       {
						                                       if ((int)row[filter2] == o1.Id)
						                                       {
							                                       index1 = (int)row["index"];
						                                       }

						                                       if ((int)row[filter2] == o2.Id)
						                                       {
							                                       index2 = (int)row["index"];
						                                       }
					                                       }

					                                       return index1 - index2;
				                                       });
			}
		}

		return result;
	}

	// -----------------------------

	public override void SetData(IDataObject owner, IList<IDataObject> value)
	{
		var filter1 = "key1";

		var filter2 = "key2";

		var dataSourceBase = owner.DataSource;

		var dataField = this;

		if (IsVirtualList)
		{
			filter1 = "key2";

			filter2 = "key1";

			dataField = (DataFieldList)RelationType.DataFieldsList[Name];
		}

		if (dataSourceBase is DataSource dataSource)
		{
			var dataTable = dataSource.GetCollectionTable(dataField);

			var where = $"{filter1} = {owner.Id}";

			// DataTable.Select defaults to current rows, so rows marked deleted here no longer
			// show up in GetData.
			foreach (var row in dataTable.Select(where))
			{
				row.Delete();
			}

			var i = 0;

			foreach (var dataObject in value)
			{
				var newRow = dataTable.NewRow();

				newRow[filter1] = owner.Id;

				newRow[filter2] = dataObject.Id;

				// One row per item, in list order. For owner 7 and items with Ids 3 and 5 in an
				// ordered list, the new rows are (7, 3, 0) and (7, 5, 1).
				dataTable.Rows.Add(newRow);

				if (IsOrdered)
				{
					newRow["index"] = i;
				}

				i++;
			}
		}
	}

	// -------------------------------

	protected override void BaseSetValue(IItemObject owner, object value)
	{
		SetData(owner as IDataObject, value as IList<IDataObject>);
	}

	public override object GetValue(IItemObject owner)
	{
		return GetData(owner as IDataObject);
	}

	public override object CreateInstance()
	{
		// Returns null: no default instance is created for a list field.
		return null;
	}

	// -------------------------

	public override object Editor
	{
		// Unlike the child field, this always uses DataCollectionEditor, whatever EditorType is
		// set.
		get { return new DataCollectionEditor(); }
	}

	public IItemType ReferenceType
	{
		get { return RelationType; }
	}

	// ----------------------------
	protected override IItem CreateItem()
	{
		return new DataFieldList();
	}

	public override IItem Copy()
	{
		var field = base.Copy() as DataFieldList;

		field.IsOrdered = IsOrdered;
		field.IsVirtualList = IsVirtualList;

		return field;
	}

	public bool IsOrdered { get; set; }

	public bool IsVirtualList { get; set; }
}
