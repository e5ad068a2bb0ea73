/*
 * Implements a parent relation. The owner's own field value, read and written through the base
 * DataField, holds the parent's Id. GetParentData resolves that Id to an object in the
 * RelationType typed source of the owner's DataSource. BaseSetValue turns a DataObject into its Id
 * before storing, so SetParentData and SetValue can take objects. GetData and SetData adapt this
 * single reference to the list form of relation fields.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.Data.Forms.Design;
using Prisarix.Platform;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;

namespace Prisarix.Data;

internal class DataFieldParent : DataFieldRelation, IDataFieldParent
{
	public override IEnumerable<Enum> Images
	{
		get { return new List<Enum> { Prisarix.Platform.Images.Родитель }; }
	}

	#region IDataFieldParent members

	public IDataObject GetParentData(IDataObject owner)
	{
		if (owner == null)
		{
			return null;
		}

		// A DBNull stored value means no parent is set.
		if (base.GetValue(owner) is DBNull)
		{
			return null;
		}

		// Convert.ToInt32 accepts whatever numeric type the stored value has, not only int.
		var id = Convert.ToInt32(base.GetValue(owner));

		var objects = owner.DataSource?.GetDataTypedSource(RelationType);

		if (objects == null)
		{
			return null;
		}

		return objects.GetDataObject(id);
	}

	public void SetParentData(IDataObject owner, IDataObject value)
	{
		SetValue(owner, value);
	}

	#endregion

	#region Методы

	public override IList<IDataObject> GetData(IDataObject owner)
	{
		var list = new List<IDataObject>();

		// The list always has exactly one element, which is null when there is no parent.
		list.Add(GetParentData(owner));

		return list;
	}

	// ------------------------------------

	public override void SetData(IDataObject owner, IList<IDataObject> value)
	{
		// Each element is passed to SetParentData in order, so the last one is applied last. An
		// empty list changes nothing.
		foreach (var v2 in value)
		{
			SetParentData(owner, v2);
		}
	}

	// --------------------------------

	protected override void BaseSetValue(IItemObject owner, object value)
	{
		// A DataObject is stored by its Id. Any other value, including null, goes to the base
		// storage unchanged.
		var dataObject = value as DataObject;

		if (dataObject != null)
		{
			base.BaseSetValue(owner, dataObject.Id);
		}
		else
		{
			base.BaseSetValue(owner, value);
		}
	}

	public override object GetValue(IItemObject owner)
	{
		// Returns the resolved parent object rather than the raw Id. The raw value stays available
		// through base.GetValue.
		return GetParentData(owner as IDataObject);
	}

	public override object Editor
	{
		get
		{
			// If no editor type is configured, the parent picker DataBaseParentEditor is used.
			if (EditorType == null)
			{
				return new DataBaseParentEditor();
			}

			return base.Editor;
		}
	}

	public IItemType ReferenceType
	{
		get { return RelationType; }
	}

	#endregion

	public bool IsPrivateRef { get; set; }

	protected override IItem CreateItem()
	{
		return new DataFieldParent();
	}

	public bool IsVirtualParent { get; set; }

	public bool AllowFilter { get; set; }

	public bool MainImage { get; set; }

	public override IItem Copy()
	{
		var field = base.Copy() as DataFieldParent;

		field.MainImage = MainImage;

		field.AllowFilter = AllowFilter;

		field.IsVirtualParent = IsVirtualParent;

		field.IsPrivateRef = IsPrivateRef;

		return field;
	}
}
