/*
 * Item property backed by a PropertyInfo. Values are read and written on the raw object inside an
 * IItemObject owner: reads swallow any exception and return null, and writes call OnValueChanged
 * after setting. GetPropertyOwner walks up through a parent reference property marked SubProperty
 * so nested properties resolve against the right object. Type, attributes, name and read-only
 * state all come from the PropertyInfo.
 */
using System;
using System.Linq;
using System.Reflection;

// ReSharper disable once CheckNamespace
namespace Prisarix.Reflection
{
    internal class ReflectionItemProperty : ItemProperty
	{
        protected PropertyInfo _propInfo;

        public ReflectionItemProperty(PropertyInfo propInfo)
        {
        	// The PropertyInfo is passed to the Guard null check before it is stored.
        	Guard.ThrowIf.Argument.IsNull(propInfo, nameof(propInfo));
            
			_propInfo = propInfo;
            Name = _propInfo.Name;
        }

		/// <summary>
		/// Non-null only when this property's parent is a ReflectionItemType whose own parent is an
		/// item property.
		/// </summary>
		public IItemProperty ParentProperty
		{
			get { return (Parent as ReflectionItemType)?.Parent as IItemProperty; }
		}

        /// <summary>
        /// For a sub-property parent, the parent's owner is resolved first and this property is
        /// read on it. If the parent gives null, the original owner is returned without reading
        /// this property.
        /// </summary>
        public virtual IItemObject GetPropertyOwner(IItemObject owner)
        {
            var result = owner;
	        if (ParentProperty is ReflectionItemPropertyReference {SubProperty: true} itemPropRef)
	        {
		        var parentObj = itemPropRef.GetPropertyOwner(owner);
		        if (parentObj == null)
		        {
			        return result;
		        }
		        result = parentObj;
	        }

	        // A value that is not an IItemObject yields null.
	        return GetValue(result) as IItemObject;
        }

	    public override object GetValue(IItemObject owner)
	    {
		    // The pattern test only rules out a null owner, since the parameter is already
		    // IItemObject.
		    if (owner is IItemObject obj)
			{
				return GetPropertyValue(obj.Object);
			}

		    return null;
	    }

	    public override void SetValue(IItemObject owner, object value)
	    {
		    if (owner is IItemObject obj)
			{
				SetPropertyValue(obj.Object, value);
			}
	    }

	    public override Type PropertyType
	    {
		    get
		    {
			    return _propInfo.PropertyType;
		    }
	    }

		public override object CreateInstance()
		{
			// Requires the property type to have a public parameterless constructor.
			return Activator.CreateInstance(_propInfo.PropertyType);
		}

		public override object GetPropertyValue(object obj)
		{
			// Any exception from the getter, including one from a null or wrong target, becomes a
			// null result.
			try
			{
				return _propInfo.GetValue(obj, null);
			}
			catch (Exception)
            {
				return null;
            }
		}

		public override void SetPropertyValue(object obj, object value)
		{
			// Setter exceptions propagate; OnValueChanged runs only after a successful write.
			_propInfo.SetValue(obj, value, null);
			OnValueChanged(obj);
		}

		public override Type GetPropertyType()
		{
			return _propInfo.PropertyType;
		}

		public override T[] GetCustomAttributes<T>(bool inherit)
		{
			return _propInfo.GetCustomAttributes<T>(inherit).ToArray();
		}

		public override object[] GetCustomAttributes(bool inherit)
		{
			return _propInfo.GetCustomAttributes(inherit);
		}

		public override T GetCustomAttribute<T>(bool inherit)
		{
			return (T)_propInfo.GetCustomAttribute(typeof(T), inherit);
		}

		/// <summary>
		/// Read-only when the base says so or the property has no setter.
		/// </summary>
		public override bool IsReadOnly => base.IsReadOnly || 
		                                   !_propInfo.CanWrite;

		public override string PropertyName => _propInfo.Name;
	}
}
