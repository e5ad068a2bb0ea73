/*
 * Modal editor that picks a database object for a property with no owner-specific filter. Both
 * overloads resolve the lookup type, open the data source's selection, and turn the pick into a
 * reference or a loaded object, with NewObject choosing between updating the current reference and
 * creating a new one. Errors are logged and the incoming value is returned.
 */
using System;
using Prisarix.Kit.PropertyPage;
using Prisarix.Platform.Platform;
using Prisarix.Reflection;
using Prisarix.Studio.Utils;
using System.ComponentModel;
using System.Drawing.Design;
using Prisarix.Utils;

namespace Prisarix.Data.Forms.Design
{
	public class DbEditorNewObjectNotFiltred : UITypeEditor, IModalEditor
	{
		public object EditValue(ICustomTypeDescriptor customTypeDescriptor, PropertyDescriptor propertyDescriptor, object value)
		{
			if (customTypeDescriptor == null
				|| propertyDescriptor == null)
				return value;
			try
			{
				IRefToDb refToDb = null;
				// -1 means no current id. A wrapped IDbIdProvider with DbId 0 or more, for example
				// 15, makes UserSelect receive 15; a negative DbId or no provider uses the plain
				// overload.
				var id = -1;
				if (value is IObjectTypeDescriptor)
				{
					var obj = (value as IObjectTypeDescriptor).Object;
					refToDb = obj as IRefToDb;
					if (obj is IDbIdProvider)
						id = (obj as IDbIdProvider).DbId;
				}
				// A wrapped IRefToDb names the lookup type through its empty reference; otherwise
				// the declared property type is used.
				var propertyType = (refToDb != null ? refToDb.EmptyDbRef.GetType() : null) ?? propertyDescriptor.PropertyType;
				var dataSource = customTypeDescriptor.GetDataSource(propertyDescriptor, propertyType);
				if (dataSource == null)
				{
					return value;
				}
				IDataObject selectObj = id >= 0 
					? dataSource.UserSelect(propertyType, id) 
					: dataSource.UserSelect(propertyType);
				if (selectObj == null)
				{
					return value;
				}
				var objDbId = selectObj.LoadValue() as IDbIdProvider;
				if (refToDb != null)
				{
					if (!(refToDb is IDbIdProvider))
					{
						throw new Exception("value isn't IDbIdProvider");
					}
					// Override NewObject to return false to update the existing reference in place
					// instead of creating a new refToDb.Type instance.
					if (!NewObject())
					{
						(refToDb as IDbIdProvider).DbId = selectObj.Id;
						return refToDb;
					}
					var @ref = Activator.CreateInstance(refToDb.Type) as IDbIdProvider;
					@ref.DbId = selectObj.Id;

					return @ref;
				}
				if (objDbId != null)
				{
					objDbId.DbId = selectObj.Id;
				}

				return selectObj.LoadValue(NewObject());
			}
			catch(Exception ex)
			{
				ExceptionLogger.Log(ex);
			}

			return value;
		}

		/// <summary>
		/// Unlike the overload above, this path never passes the current id to UserSelect, and a
		/// missing descriptor, data source or selection falls back to the base editor.
		/// </summary>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			var propertyDescriptor = context.PropertyDescriptor;
			if (propertyDescriptor == null)
			{
				return base.EditValue(context, provider, value);
			}
			try
			{
				IRefToDb refToDb = null;
				if (value is IObjectTypeDescriptor)
				{
					refToDb = (value as IObjectTypeDescriptor).Object as IRefToDb;
				}
				var propertyType = (refToDb != null ? refToDb.EmptyDbRef.GetType() : null) ?? propertyDescriptor.PropertyType;
				var dataSource = context.GetDataSource(propertyType);
				if (dataSource == null)
				{
					return base.EditValue(context, provider, value);
				}
				IDataObject selectObj = dataSource.UserSelect(propertyType);
				if (selectObj == null)
				{
					return base.EditValue(context, provider, value);
				}
				var objDbId = selectObj.LoadValue() as IDbIdProvider;
				if (refToDb != null)
				{
					if (!(refToDb is IDbIdProvider))
					{
						throw new Exception("value isn't IDbIdProvider");
					}
					if (!NewObject())
					{
						(refToDb as IDbIdProvider).DbId = selectObj.Id;
						return refToDb;
					}
					var @ref = Activator.CreateInstance(refToDb.Type) as IDbIdProvider;
					@ref.DbId = selectObj.Id;

					return @ref;
				}
				// When no reference was wrapped, the selected id is written into the loaded object
				// before the final LoadValue call.
				if (objDbId != null)
				{
					objDbId.DbId = selectObj.Id;
				}

				return selectObj.LoadValue(NewObject());
			}
			catch (Exception ex)
			{
				ExceptionLogger.Log(ex);
			}

			return value;
		}

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}

		protected virtual bool NewObject()
		{
			return true;
		}
	}
}
