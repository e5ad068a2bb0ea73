/*
 * Implements a child relation: the objects of RelationType whose parent field, looked up by the
 * key RelationField, holds the owner's Id. GetData reads matching rows from the related typed
 * source's table. When IsOrdered is set, it sorts them by a per-row "<RelationField>_index"
 * column. SetData reconciles a new list against a snapshot from GetData: it detaches dropped
 * children, attaches new ones, then rewrites the index column. GetValue and BaseSetValue send the
 * generic item-value interface through GetData and SetData. RelationFieldValuesConverter supplies
 * the property-grid choices for RelationField.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Data;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Platform;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Tree;

namespace Prisarix.Data;

internal class DataFieldChild : DataFieldRelation, IDataFieldChildren
{
	public override IEnumerable<Enum> Images
	{
		get { return new List<Enum> { Prisarix.Platform.Images.Дети }; }
	}

	// ----------------------------------

	public override IList<IDataObject> GetData(IDataObject owner)
	{
		if (owner == null)
		{
			// A null owner yields null, not an empty list. GetValue relies on this for owners that
			// are not IDataObject.
			return null;
		}

		var list = new List<IDataObject>();

		var dataTypedSourceParent = (DataTypedSource)owner.DataSource.GetDataTypedSource(RelationType);

		var fieldParent = dataTypedSourceParent.DataType.DataFieldsParent[RelationField];

		// DataTable.Select filter expression. For a parent field named "Owner" and owner Id 42,
		// the filter is "Owner=42", which returns every child row pointing at that owner.
		var rows = dataTypedSourceParent.DataTable.Select($"{fieldParent.Name}={owner.Id}");

		foreach (var row in rows)
		{
			// Rows in the typed source's table are cast to CustomDataRow, which links each row
			// back to its DataObject.
			var customRow = (DataObject.CustomDataRow)row;

			list.Add(customRow.DataObject);
		}

		if (IsOrdered)
		{
			// The comparator reads each child's "<RelationField>_index" value and falls back to
			// the object's current list position when the value is DBNull. Indexes 3 and 1 give 3
			// - 1 = 2, so the first object sorts after the second. A pair that is not two
			// DataObject instances compares as equal.
			CollectionUtills.InsertionSort(list, (o1, o2) =>
			                                     {
				                                     var p1 = o1 as DataObject;
				                                     var p2 = o2 as DataObject;

				                                     if (p1 != null && p2 != null)
				                                     {
					                                     var value1 = p1.DataRow[RelationField + "_index"];

					                                     if (value1 == DBNull.Value)
					                                     {
						                                     value1 = list.IndexOf(o1);
					                                     }

					                                     var i1 = (int)value1;

					                                     var value2 = p2.DataRow[RelationField + "_index"];

					                                     if (value2 == DBNull.Value)
					                                     {
						                                     value2 = list.IndexOf(o2);
					                                     }

					                                     var i2 = (int)value2;

					                                     return i1 - i2;
				                                     }

				                                     return 0;
			                                     });
		}

		return list;
	}

	// --------------------------------
	public override void SetData(IDataObject owner, IList<IDataObject> value)
	{
		// A null owner or a null list leaves the relation untouched.
		if (owner == null || value == null)
		{
			return;
		}

		// The current children are read once. This snapshot drives both the removal pass and the
		// "already a child" test in the add pass.
		var curChildren = GetData(owner);

		// Удаляем детей родителя 

		foreach (var curChild in curChildren)
		{
			// The comparison is by reference. A child missing from the new list has its own parent
			// field set to null, which removes it from later GetData results.
			if (value.All(newChild => curChild != newChild))
			{
				((IExportable)curChild).DataType.DataFieldsParent[RelationField].SetParentData(curChild, null);
			}
		}

		// i counts only the DataObject entries of value, in list order. For [A, B, C], the indexes
		// become 0, 1 and 2.
		var i = 0;

		// Добавляем детей
		foreach (var objectToAdd in value.OfType<DataObject>())
		{
			// Only objects that are not already children get their parent field pointed at owner.
			// Existing children keep their parent but still receive a new index.
			if (curChildren.All(obj => obj != objectToAdd))
			{
				objectToAdd.DataType.DataFieldsParent[RelationField].SetParentData(objectToAdd, owner);
			}

			if (IsOrdered)
			{
				objectToAdd.DataRow[RelationField + "_index"] = i;
			}

			i++;
		}
	}

	// -------------------------------

	public override object GetValue(IItemObject owner)
	{
		// A non-IDataObject owner becomes null here, so the result is null.
		return GetData(owner as IDataObject);
	}

	protected override void BaseSetValue(IItemObject owner, object value)
	{
		var dataObjects = value as IList<IDataObject>;

		// Values that are not an IList<IDataObject> are ignored.
		if (dataObjects == null)
		{
			return;
		}

		SetData(owner as DataObject, dataObjects);
	}

	public IItemType ReferenceType
	{
		get { return RelationType; }
	}

	public override object Editor
	{
		get
		{
			// The stock CollectionEditor is replaced by DataCollectionEditor. Any other configured
			// editor goes through the base implementation.
			if (EditorType == typeof(CollectionEditor))
			{
				return new DataCollectionEditor();
			}

			return base.Editor;
		}
	}

	public bool IsPrivateRef { get; set; }

	public bool IsOrdered { get; set; }

	protected override IItem CreateItem()
	{
		return new DataFieldChild();
	}

	public override IItem Copy()
	{
		// RelationField and the flags declared on this class are copied here.
		var field = base.Copy() as DataFieldChild;

		field.RelationField = RelationField;
		field.IsOrdered = IsOrdered;
		field.IsPrivateRef = IsPrivateRef;
		field.IsVirtualChildren = IsVirtualChildren;

		return field;
	}

	public bool IsVirtualChildren { get; set; }

	// ----------------------------
	[Property(Text = Localization.DataBaseLocalizationDictionary.КлючевоеПоле, Category = PlatformLocalizationDictionary.Параметры,
	          TypeConverter = typeof(RelationFieldValuesConverter))]
	public string RelationField { get; set; } = string.Empty;
	// ------------------------

	internal sealed class RelationFieldValuesConverter : ValueListConverter<DataFieldChild, string>
	{
		protected override List<string> GetValues(DataFieldChild obj)
		{
			var values = new List<string>();

			// A null field or no related DataType yields an empty choice list. Otherwise the
			// choices are the Text of each parent field on the related type.
			if (obj?.TypeOfField != null)
			{
				values.AddRange(from DataFieldParent parent in obj.TypeOfField.DataFieldsParent select parent.Text);
			}

			return values;
		}
	}
}
