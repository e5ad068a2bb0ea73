/*
 * Item property for a property whose value is itself an object shown as a nested item. The
 * constructor picks the referenced item type: the current value's own item type when that value is
 * an IItemObject, otherwise one built by ItemTypeBuilder from the value's runtime type or the
 * declared type, and adds it as a child. GetValue wraps each distinct value once and returns the
 * same ReflectionItemObject on later reads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

namespace Prisarix.Reflection
{
	internal class ReflectionItemPropertyReference : ReflectionItemProperty, IItemPropertyReference
	{
        /// <summary>
        /// Cache of wrappers keyed by the value's Equals and GetHashCode; nothing here removes
        /// entries.
        /// </summary>
        private readonly Dictionary<object, ReflectionItemObject> _vals = new Dictionary<object, ReflectionItemObject>();

        public ReflectionItemPropertyReference(PropertyInfo propInfo, bool subProperty,
            GetSubPropertyValue getSubPropertyValue, bool isReadOnly) : base(propInfo)
		{
			var originType = propInfo.PropertyType;
			object value = null;
			
			if (getSubPropertyValue != null)
            {
                // The runtime type of the current value replaces the declared type, so a Shape
                // property holding a Circle is described as Circle.
                value = getSubPropertyValue(propInfo);
				
				if (value != null)
                {
					originType = value.GetType();
                }
			}

			GetSubPropertyValue subProp = null;
			if (getSubPropertyValue != null)
			{
				// For nested properties, each call reads this property's current value again and
				// then the nested property from it, giving null when the current value is null.
				subProp = prop => getSubPropertyValue(propInfo) is object target ? prop.GetValue(target, null) : null;
			}

			ReferenceType = value is IItemObject ?
				(value as IItemObject).ItemType :
				GetPropItemType(originType, subProperty, subProp, isReadOnly);
			Children.Add(ReferenceType);
		}

		private IItemType GetPropItemType(Type type, bool subProperty, GetSubPropertyValue getSubPropertyValue, bool isReadOnly = false)
		{
			return ItemTypeBuilder.GetItemType(type, subProperty, getSubPropertyValue, isReadOnly);
		}

		public IItemType ReferenceType { get; }


        /// <summary>
        /// Null values are never cached or wrapped.
        /// </summary>
        public override object GetValue(IItemObject owner)
        {
            var val = base.GetValue(owner);
			
			if (val == null)
            {
                return null;
            }

            if (!_vals.TryGetValue(val, out var item))
            {
                item = new ReflectionItemObject(val, ReferenceType);
                _vals.Add(val, item);
            }
            return item;
        }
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
		}

		/// <summary>
		/// Read by ReflectionItemProperty.GetPropertyOwner to decide whether child properties
		/// resolve through this property's value; the constructor does not set it.
		/// </summary>
		public bool SubProperty { get; set; }
	}

}
