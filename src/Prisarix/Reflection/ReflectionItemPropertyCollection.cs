/*
 * Item property for list- or array-valued properties. ReferenceType, the element item type, comes
 * from PropertyAttribute.ItemType or from the element type of List<T>, IList<T> or an array.
 * GetValue wraps each element in a new ReflectionItemObject. SetValue unwraps a list of item
 * objects and writes the raw elements back into a new array or into the existing or newly created
 * list, or passes the value through unchanged when it is not such a list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

namespace Prisarix.Reflection
{
	internal sealed class ReflectionItemPropertyCollection : ReflectionItemProperty, IItemPropertyCollection
	{
		private readonly Type _propertyType;

		/// <summary>
		/// attr must not be null, since its ItemType is read here.
		/// </summary>
		public ReflectionItemPropertyCollection(PropertyInfo propInfo, PropertyAttribute attr) : base(propInfo)
		{
			_propertyType = propInfo.PropertyType;
			ReferenceType = attr.ItemType != null
				? ItemTypeBuilder.GetItemType(attr.ItemType)
                : GetPropItemType(propInfo.PropertyType);
		}

		private IItemType GetPropItemType(Type type)
		{
			if (type.IsGenericType)
			{
				if (type.GetGenericTypeDefinition() == typeof(List<>) ||
				    type.GetGenericTypeDefinition() == typeof(IList<>))
				{
					return ItemTypeBuilder.GetItemType(type.GetGenericArguments()[0]);
				}
			}

			// Other generic types fall through here as well, where GetElementType gives an element
			// type only for arrays.
			return ItemTypeBuilder.GetItemType(type.GetElementType());
		}

		/// <summary>
		/// An interface such as IList&lt;string&gt; becomes List&lt;string&gt;; an
		/// ObservableCollection&lt;string&gt; is created directly; arrays, abstract types and types
		/// without a parameterless constructor give null.
		/// </summary>
		private object CreateCollection()
		{
			var type = _propertyType.IsInterface && _propertyType.IsGenericType
				? typeof(List<>).MakeGenericType(_propertyType.GetGenericArguments())
				: _propertyType;
			if (type.IsArray || type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null)
			{
				return null;
			}

			return Activator.CreateInstance(type);
		}

		public override object GetValue(IItemObject owner)
		{
			// Fresh wrappers are built on every read, and anything that is not an IList gives
			// null.
			if (base.GetValue(owner) is IList list)
			{
				var lst = new List<IItemObject>();
				foreach (var obj in list)
				{
					lst.Add(new ReflectionItemObject(obj));
				}

				return lst;
			}

			return null;
		}

		public override void SetValue(IItemObject owner, object value)
		{
			// After the base write, OnValueChanged is called again with the owner.
			void SetValueWithNotify(object valueToSet)
			{
				base.SetValue(owner, valueToSet);
				OnValueChanged(owner);
			}

			if (value is IList<IItemObject> list)
			{
				var arrayList = new ArrayList();

				foreach (var item in list)
				{
					arrayList.Add(item.Object);
				}

				// The current collection is reused when present, otherwise a new one is created;
				// when both are null the declared type still decides, so a null string[] property
				// takes the array path.
				var colValue = base.GetValue(owner) ?? CreateCollection();
				var colType = colValue?.GetType() ?? _propertyType;

				if (colType.IsArray)
				{
					var elementType = colType.GetElementType();
					Guard.ThrowIf.Variable.IsNull(elementType);
					// ToArray with the element type copies the raw items into a typed array, for
					// example items wrapping 1 and 2 on an int[] property give a new int[] holding
					// 1 and 2.
					var arr = arrayList.ToArray(elementType);
					SetValueWithNotify(arr);
					return;
				}

				// An existing list is cleared and refilled in place, then written back as the same
				// instance.
				if (colValue is IList colList)
				{
					var l = colList;
					l.Clear();
					foreach (var i in arrayList)
					{
						l.Add(i);
					}

					SetValueWithNotify(l);
					return;
				}
			}
			// Reached when the value is not a list of item objects, or the target collection is
			// neither an array nor an IList, such as a HashSet; the value is written as given.
			SetValueWithNotify(value);
		}

		/// <summary>
		/// Without a converter set, each read returns a new ExpandableObjectConverter so the
		/// collection can expand.
		/// </summary>
		public override TypeConverter TypeConverter
		{
			get
			{
				if (base.TypeConverter == null)
				{
					return new ExpandableObjectConverter();
				}

				return base.TypeConverter;
			}
			set { base.TypeConverter = value; }
		}

		public IItemType ReferenceType { get; }
	}
}
