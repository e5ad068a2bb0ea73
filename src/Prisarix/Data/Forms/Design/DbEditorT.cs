/*
 * Modal editor that picks an object of type T from a data source and returns the selected item's
 * object. The descriptor overload looks on the owner for a method named after the property plus
 * Filter and, if it binds as Predicate<T>, passes it to the selection.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Reflection;
using Prisarix.Kit.PropertyPage;
using Prisarix.Reflection;
using Prisarix.Studio.Utils;
using Prisarix.Utils;

namespace Prisarix.Data.Forms.Design
{
	public sealed class DbEditorT<T> : UITypeEditor, IModalEditor where T : class
	{
		public object EditValue(ICustomTypeDescriptor customTypeDescriptor, PropertyDescriptor propertyDescriptor, object value)
		{
			try
			{
				object owner = customTypeDescriptor.GetPropertyOwner(propertyDescriptor);
				var dataSource = customTypeDescriptor.GetDataSource(propertyDescriptor, typeof (T));
				if (dataSource == null)
					return value;
				var itemObject = owner as IItemObject;
				Predicate<T> filter = null;
				if (itemObject != null && itemObject.Object != null)
				{
					// Example: property Customer looks up CustomerFilter, public or not, instance
					// or static.
					var method = GetFilterMethod(itemObject.Object, propertyDescriptor.Name);
					if (method != null)
					{
						var target = method.IsStatic ? null : itemObject.Object;
						// With throwOnBindFailure false a method whose signature doesn't fit
						// Predicate<T> yields null, and selection runs unfiltered.
						filter = Delegate.CreateDelegate(typeof(Predicate<T>), target, method, false) as Predicate<T>;
					}
				}
				IItemObject selectObj = filter == null 
					? (IItemObject)dataSource.UserSelect<T>() 
					: (IItemObject)dataSource.UserSelect(filter);
				return selectObj != null
					? selectObj.Object ?? value
					: value;
			}
			catch (Exception ex)
			{
				ExceptionLogger.Log(ex);
			}

			return value;
		}

		/// <summary>
		/// Ignores filter methods and always selects unfiltered; errors and an item with no object
		/// fall back to the base editor.
		/// </summary>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			try
			{
				var dataSource = context.GetDataSource(typeof(T));
				if (dataSource == null)
					return base.EditValue(context, provider, value);
				return ((IItemObject)dataSource.UserSelect<T>()).Object ?? base.EditValue(context, provider, value);
			}
			catch (Exception ex)
			{
				ExceptionLogger.Log(ex);
			}
			return base.EditValue(context, provider, value);
		}

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}

		private MethodInfo GetFilterMethod(object inst, string propertyName)
		{
			var methodName = propertyName + "Filter";
			var type = inst.GetType();
			// GetMethod throws AmbiguousMatchException when several overloads share the name; the
			// caller's catch logs it and returns the value.
			return type.GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
		}
	}
}
