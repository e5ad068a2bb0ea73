/*
 * Modal editor that lets the user pick a database record for a property. The item type comes from
 * the EmptyDbRef of the current value when that value wraps an IRefToDb; otherwise it is the
 * property type. A data source for that type runs the user's selection. For a reference value, the
 * result is a new reference instance that carries only the chosen record's id; for any other value
 * it is the loaded record. The IModalEditor overload preselects the current record, and the
 * UITypeEditor overload does not. Exceptions are logged, and the value is returned unchanged.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using Prisarix.Data;
using Prisarix.Data.Forms.Design;
using Prisarix.Kit.PropertyPage;
using Prisarix.Reflection;
using Prisarix.Studio.Utils;

namespace Prisarix.Acad.UgoEditor
{
	public sealed class UgoPropertyObjectNotFilteredEditor : UITypeEditor, IModalEditor
	{
		public object EditValue(ICustomTypeDescriptor customTypeDescriptor, PropertyDescriptor propertyDescriptor, object value)
		{
			if (customTypeDescriptor == null || propertyDescriptor == null)
			{
				return value;
			}

			try
			{
				IRefToDb? dbRef = null;
				// -1 marks that there is no current record, so the selection opens without one
				// preselected.
				int dbResultId = -1;
				if (value is IObjectTypeDescriptor obj)
				{
					object rawObj = obj.Object;
					dbRef = rawObj as IRefToDb;
					if (rawObj is IDbIdProvider provider)
					{
						dbResultId = provider.DbId;
					}
				}
				// For example, a value wrapping a reference whose EmptyDbRef is null falls back to
				// the declared property type.
				Type itemType = dbRef?.EmptyDbRef?.GetType() ??
				                propertyDescriptor.PropertyType;

				IDataSource? source = DataSourceProviderHelper.GetDataSource(customTypeDescriptor, propertyDescriptor, itemType);
				if (source == null)
				{
					return value;
				}
				IDataObject dataObj = dbResultId >= 0 ? source.UserSelect(itemType, dbResultId) : source.UserSelect(itemType);
				if (dataObj == null)
				{
					return value;
				}
				var val = dataObj.LoadValue() as IDbIdProvider;
				if (dbRef != null)
				{
					// A reference is answered with a new instance of its own type, created in its
					// net, instead of the loaded record.
					IDbIdProvider valueObject = CreateObject(dbRef);
					valueObject.DbId = dataObj.Id;
					
					return valueObject;
				}
				if(val!=null)
				{
					val.DbId = dataObj.Id;
				}
				
				return dataObj.LoadValue();
			}
			catch (Exception e)
			{
				ExceptionLogger.Log(e);
			}

			return value;
		}
		private static IDbIdProvider CreateObject(IRefToDb dbRef)
		{
			// The reference itself must implement IDbIdProvider; the exception thrown otherwise is
			// caught and logged by the EditValue overloads.
			if (dbRef is not IDbIdProvider)
				throw new Exception("value isn't IDbIdProvider");
			var objecCreator = new ObjectEditorInstanceCreator();
			var newInstance = objecCreator.CreateInstance(dbRef) as IDbIdProvider;
			return newInstance;
		}
		

		public override object? EditValue(ITypeDescriptorContext? context, IServiceProvider? provider, object? value)
		{
			PropertyDescriptor? propertyDescriptor = context.PropertyDescriptor;
			if (propertyDescriptor == null)
			{
				// In this overload the fallbacks go to base.EditValue rather than returning the
				// value directly.
				return base.EditValue(context, provider, value);
			}
			try
			{
				IRefToDb? dbRef = null;
				if (value is IObjectTypeDescriptor obj)
				{
					dbRef = obj.Object as IRefToDb;
				}

				Type itemType = dbRef?.EmptyDbRef?.GetType() ??
				                propertyDescriptor.PropertyType;
				
				IDataSource? source = DataSourceProviderHelper.GetDataSource(context, itemType);
				if (source == null)
				{
					return base.EditValue(context, provider, value);
				}
				IDataObject dataObj = source.UserSelect(itemType);
				if (dataObj == null)
				{
					return base.EditValue(context, provider, value);
				}
				var val = dataObj.LoadValue() as IDbIdProvider;
				if (dbRef != null)
				{
					IDbIdProvider valueObject = CreateObject(dbRef);
					valueObject.DbId = dataObj.Id;
					return valueObject;
				}
				if (val != null)
				{
					val.DbId = dataObj.Id;
				}

				return dataObj.LoadValue();
			}
			catch (Exception e)
			{
				ExceptionLogger.Log(e);
			}

			return value;
		}

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext? context)
		{
			// Tells the property grid to open this editor as a modal dialog.
			return UITypeEditorEditStyle.Modal;
		}
	}
}
