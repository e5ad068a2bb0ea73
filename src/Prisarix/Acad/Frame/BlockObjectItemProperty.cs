/*
 * One editable grid row backed by a BlockObjectRecord. Its caption, category, description and
 * order come from the record's info. Its value is the record's text, read and written as a string.
 * Value-change handlers are registered with an owner in an EventSet and notified after each
 * SetValue. Many of the other IItemProperty members return fixed values.
 */
using Prisarix.Acad.Objects;
using Prisarix.Kit.Reflection;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;
using System;
using System.ComponentModel;

namespace Prisarix.Acad.Frame;

public sealed class BlockObjectItemProperty : ItemComposite, IItemProperty
{
	private TypeConverter _typeConverter;
	private readonly EventSet _eventSet = new EventSet();

	/// <summary>
	/// The record's info may be a fallback built from the record name when the service has no entry
	/// for it. Name is always the raw record name, which PropertyName also returns.
	/// </summary>
	public BlockObjectItemProperty(BlockObjectRecord blockObject)
	{
		BlockObject = blockObject;
		Text = blockObject.BlockRecordInfo.Text;
		Category = blockObject.BlockRecordInfo.Category;
		Description = blockObject.BlockRecordInfo.Description;
		PropertyOrder = blockObject.BlockRecordInfo.Order;
		Name = blockObject.RecordName;
	}

	public BlockObjectRecord BlockObject { get; }

	public bool ExportToExcel
	{
		get
		{
			// With IsReadOnly fixed at false and Visible fixed at true below, this yields true.
			if (IsReadOnly)
				return false;
			return Visible;
		}
	}

	public void AddValueChangedHandler(object owner, EventHandler eventHandler)
	{
		_eventSet.RegisterEventHandler(owner, eventHandler);
	}

	public void RemoveValueChangedHandler(object owner, EventHandler eventHandler)
	{
		_eventSet.DeregisterEventHandler(owner, eventHandler);
	}

	public string PropertyName => Name;

	public bool HasResetMenuItem { get; set; }

	public Type AdvancedMenuAttribute { get; set; }

	/// <summary>
	/// Null unless the parent implements IItemType.
	/// </summary>
	public IItemType ItemType => Parent as IItemType;

	public int PropertyOrder { get; set; }

	public object CreateInstance()
	{
		return null;
	}

	public object Editor { get; set; }

	public Type GetPropertyType()
	{
		return typeof(string);
	}

	public object GetPropertyValue(object obj)
	{
		return null;
	}

	public object GetValue(IItemObject owner)
	{
		// Returns the record's cached text. The owner argument plays no part, so every owner sees
		// the same value.
		return BlockObject.Text;
	}

	public void SetValue(IItemObject owner, object value)
	{
		// A non-string value throws InvalidCastException here, while null passes the cast.
		// OnValueChanged runs afterwards whether or not the record accepted the text.
		BlockObject.Text = (string)value;
		OnValueChanged(owner);
	}

	private void OnValueChanged(object owner)
	{
		_eventSet.RaiseEvent(owner, this, EventArgs.Empty);
	}

	public Type PropertyType => typeof(string);

	public void SetPropertyValue(object obj, object value)
	{
	}

	public TypeConverter TypeConverter
	{
		// Falls back to the standard string converter while none is assigned.
		// BlockObjectPropertyWindow assigns a per-record provider.
		get { return _typeConverter ?? TypeDescriptor.GetConverter(typeof(string)); }
		set { _typeConverter = value; }
	}

	public T[] GetCustomAttributes<T>(bool inherit) where T : Attribute
	{
		return new T[0];
	}

	public object[] GetCustomAttributes(bool inherit)
	{
		return new object[0];
	}

	public T GetCustomAttribute<T>(bool inherit) where T : Attribute
	{
		return default(T);
	}

	public bool IsReadOnly
	{
		get { return false; }
		set { }
	}

	public bool Visible
	{
		get { return true; }
		set { }
	}

	public bool DynamicPropertyText
	{
		get { return false; }
		set { }
	}

	public bool DynamicDescription
	{
		get { return false; }
		set { }
	}

	public bool DynamicPropertyCategory
	{
		get { return false; }
		set { }
	}

	public string DynamicCategoryProp
	{
		get { return string.Empty; }
		set { }
	}

	public bool DynamicReadOnly { get; set; }

	public string DynamicReadOnlyProp { get; set; }

	public bool IsEditableInGroup
	{
		get { return true; }
		set { }
	}

	public Type EditorType { get; set; }

	public IPropertyImageProvider PropertyImageProvider
	{
		get { return null; }
	}
}
