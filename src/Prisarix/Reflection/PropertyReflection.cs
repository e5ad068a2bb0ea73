/*
 * Turns a PropertyInfo into an item through the base reflection, then, when the result is an
 * ItemProperty, copies settings from its PropertyAttribute: editor type, a converter instance,
 * visibility, read-only state, group editing, reset menu item, image provider and order. An
 * EditorAttribute is consulted only when no editor type was set by then.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using Prisarix.Studio.Tree;

namespace Prisarix.Reflection
{
	internal sealed class PropertyReflection : MemberReflection<PropertyInfo>, IPropertyReflection
	{
		public PropertyReflection(Reflector reflector) : base(reflector)
        {
        }

        public override IItem Reflect(PropertyInfo value)
        {
			var item = base.Reflect(value);
            if (!(item is ItemProperty itemProp))
            {
	            return item;
            }

			// GetAttribute depends on AttributeType; without a PropertyAttribute none of these
			// settings are copied.
			if (GetAttribute(value) is PropertyAttribute propAttr)
			{
				if (propAttr.EditorType != null)
				{
					itemProp.EditorType = propAttr.EditorType;
				}
				
				if (propAttr.TypeConverter != null)
				{
					// CreateInstance needs a public parameterless constructor, and a type that is
					// not a TypeConverter yields null through the as cast.
					itemProp.TypeConverter = Activator.CreateInstance(propAttr.TypeConverter) as TypeConverter;
				}
				
				itemProp.Visible = propAttr.Visible;
				// Read-only when the attribute says so or the property has no setter.
				itemProp.IsReadOnly = propAttr.ReadOnly || !value.CanWrite;
				itemProp.IsEditableInGroup = propAttr.IsEditableInGroup;
				itemProp.HasResetMenuItem = propAttr.HasResetMenuItem;

				// The largest value is the default, so a property without PropertyOrderAttribute
				// gets int.MaxValue.
				itemProp.PropertyOrder = int.MaxValue;
				if (propAttr.PropertyImageProviderType != null)
				{
					itemProp.PropertyImageProvider = Activator.CreateInstance(propAttr.PropertyImageProviderType) as IPropertyImageProvider;
				}


				// Inherited attributes count, and only the first one found is used.
				if (value.GetCustomAttributes(typeof(PropertyOrderAttribute), true) is PropertyOrderAttribute[] propOrderAttr)
				{
					if (propOrderAttr.Length != 0)
					{
						itemProp.PropertyOrder = propOrderAttr[0].Order;
					}
				}
			}

			if (itemProp.EditorType == null)
			{
				var editors = value.GetCustomAttributes(typeof(EditorAttribute), true) as EditorAttribute[];
				if (editors != null && editors.Length != 0)
				{
					// Type.GetType returns null when the name does not resolve, leaving EditorType
					// null.
					var type = Type.GetType(editors[0].EditorTypeName);
					itemProp.EditorType = type;
				}
			}

			return item;
        }
	}
}
