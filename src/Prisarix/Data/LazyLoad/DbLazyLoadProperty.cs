/*
 * Keeps one lazily loaded value of a named field for each owner object, in a dictionary guarded by
 * a lock. Both GetValue and SetValue create an owner's entry on first use. A read loads the field
 * from the entry's data object once, or keeps the default value if there is none. A write marks
 * the entry loaded, so no later load overwrites it. On each DataSourceUnloaded event, entries
 * whose data object is missing or no longer open are dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Studio.Tree;

namespace Prisarix.Data.LazyLoad;

public class DbLazyLoadProperty<T> : IDbLazyLoadProperty
{
	private readonly string _fieldName;
	private readonly T _defVal;
	private readonly Dictionary<object, LazyValue> _values=new();


	/// <summary>
	/// The default conversion is a plain cast, so a loaded value of another type throws
	/// InvalidCastException.
	/// </summary>
	protected virtual T Convert(object getLazyField)
	{
		return (T) getLazyField;
	}

	/// <summary>
	/// This creates the owner's entry if needed, so a data object can be attached before any read.
	/// </summary>
	void IDbLazyLoadProperty.SetDataObject(object owner, IDataObject dataObject)
	{
		GetLazyValue(owner).DataObject = dataObject;
	}


	protected DbLazyLoadProperty(string fieldName,T defVal)
	{
		_fieldName = fieldName;
		_defVal = defVal;

		DataSource.DataSourceUnloaded += (_, _) => RemoveNotAliveValues();
	}

	private void RemoveNotAliveValues()
	{
		lock (_values)
			foreach (var o in _values
				         .Where(v => IsNotActualValue(v.Value.DataObject))
				         .ToList()
				         .Select(d => d.Key))
				_values.Remove(o);
	}

	private bool IsNotActualValue(IDataSourceProvider? dataObject)
	{
		if (dataObject == null)
			return true;
		// An entry is kept only while its data object reports IsDataSource and that source, cast
		// to IPersistent, is opened.
		return !dataObject.IsDataSource || !((IPersistent)dataObject.DataSource!).IsOpened;
	}

	public T GetValue(object owner)
	{
		var val = GetLazyValue(owner);
		return val == null ? default : val.GetValue();
	}

	public void SetValue(object owner, T value)
	{
		GetLazyValue(owner).SetValue(value);
	}

	private LazyValue GetLazyValue(object owner)
	{
		lock (_values)
		{
			if (!_values.TryGetValue(owner, out var result))
			{
				result = new LazyValue(_fieldName, _defVal, this);
				_values.Add(owner, result);
			}

			return result;
		}
	}

	private sealed class LazyValue
	{
		private readonly string _fieldName;
		private DbLazyLoadProperty<T> Owner { get; }

		public LazyValue(string fieldName, T defVal, DbLazyLoadProperty<T> owner)
		{
			Owner = owner;
			_fieldName = fieldName;
			Value = defVal;
		}

		[CanBeNull] private object Value { get; set; }

		private bool IsLoaded { get; set; }
		public IDataObject? DataObject { get; set; }

		public T GetValue()
		{
			if (!IsLoaded)
			{
				// With no data object or field, the default value is kept.
				var field = (DataFieldPrimitive?) DataObject?.DataType.DataFieldsPrimitive[_fieldName];
				if (field != null)
					Value = Owner.Convert(field.GetLazyField(DataObject as DataObject));

				// The entry is marked loaded even when no field was found, so the lookup runs at
				// most once per entry.
				IsLoaded = true;
			}


			return (T) Value!;
		}

		public void SetValue(T value)
		{
			Value = value;
			IsLoaded = true;
		}
	}
}
