/*
 * A read-only "Id" field in the "Debug" category that shows a data object's Id as an int. GetValue
 * reads DataObject.Id directly, bypassing stored field values. SetValue ignores every write.
 */
using System;
using JetBrains.Annotations;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;

namespace Prisarix.Data;

internal class DbIdDataField : DataFieldPrimitive
{
	public DbIdDataField()
	{
		IsReadOnly = true;

		IsVisible = true;

		Name = "DbIdField";

		Text = "Id";

		Category = "Debug";
	}

	// ---------------------------------------

	public override string PropertyName
	{
		get
		{
			return Name;
		}
	}

	public override Type GetPropertyType()
	{
		return PropertyType;
	}

	// -------------------------------

	public override Type PropertyType
	{
		get { return typeof(int); }
	}

	// --------------------------------------

	public override void SetValue(IItemObject owner, object value)
	{
	}

	public override object GetValue(IItemObject owner)
	{
		// An owner that is not a DataObject throws InvalidCastException.
		return ((DataObject)owner).Id;
	}

	protected override IItem CreateItem()
	{
		return new DbIdDataField();
	}

	public override IItem Copy()
	{
		// The copy comes from CreateItem, so it is a DbIdDataField whose constructor has already
		// set the fixed name and category.
		return base.Copy() as DbIdDataField;
	}
}
