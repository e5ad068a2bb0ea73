/*
 * Property-grid editor that opens a modal selection for a database-backed property and turns the
 * chosen row into the new property value. Both EditValue overloads follow one path: find the real
 * owner object, pick the lookup type, get a selector for the owner from the injected
 * IEditorNewObjectControl, run it, then either stamp the chosen id into a reference or load the
 * chosen object. NewObject decides whether a fresh reference instance is built or the existing one
 * is reused. Any exception is logged and the incoming value is returned unchanged.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using Prisarix.Common.Guard;
using Prisarix.Kit;
using Prisarix.Kit.PropertyPage;
using Prisarix.Platform.Platform;
using Prisarix.Reflection;
using Prisarix.Studio.Utils;
using Prisarix.Utils;

namespace Prisarix.Data.Forms.Design
{
	public class DbEditorNewObject<T> : UITypeEditor, IModalEditor where T : IDbEditorNewObject
	{
		private readonly IEditorNewObjectControl _objectFiltredControl;

		public DbEditorNewObject() : this(CwPlatform.ResolveNotNull<IEditorNewObjectControl>())
		{
		}

		public DbEditorNewObject(IEditorNewObjectControl objectFiltredControl)
		{
			_objectFiltredControl = objectFiltredControl;
		}

		/// <summary>
		/// Builds the selection callback for the owner. When the owner is a list, its first element
		/// stands in for it, so for a multi-selection of rows row 0 is used. Returns null when no
		/// selector exists for T, which EditValue reports as an error.
		/// </summary>
		private DataObjectSelector GetSelector(object obj)
		{
			var list = obj as IList;
			var item = obj.GetObject();
			if (list != null)
			{
				item = list[0].GetObject();
			}
			var method = _objectFiltredControl.GetSelector<T>(item);
			if (method == null)
			{
				return null;
			}
			// A Select result that is not an IDataObject becomes null, which EditValue treats as
			// nothing selected.
			return delegate { return method.Select() as IDataObject; };
		}

		/// <summary>
		/// Property-grid entry point; falls back to the base editor when there is no property
		/// descriptor, no data source, or the user selects nothing.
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
				var owner = context.Instance;
				if (owner is ICustomTypeDescriptor)
				{
					owner = (owner as ICustomTypeDescriptor).GetPropertyOwner(context.PropertyDescriptor);
				}
				// Unwraps item wrappers so the selector is resolved for the underlying object, not
				// its wrapper.
				if (owner is IItemObject)
				{
					owner = (owner as IItemObject).Object;
				}
				IRefToDb refToDb = null;
				if (value is IObjectTypeDescriptor)
				{
					refToDb = (value as IObjectTypeDescriptor).Object as IRefToDb;
				}
				// A wrapped IRefToDb decides the lookup type through its empty reference;
				// otherwise the declared property type is used.
				var propertyType = (refToDb != null ? refToDb.EmptyDbRef.GetType() : null) ?? propertyDescriptor.PropertyType;
				if (context.GetDataSource(propertyType) == null)
				{
					return base.EditValue(context, provider, value);
				}
				var dataGetter = GetSelector(owner);
				if (dataGetter == null)
				{
					throw new Exception("Couldn't get object Selector!");
				}
				IDataObject selectObj = dataGetter();
				if (selectObj == null)
				{
					return base.EditValue(context, provider, value);
				}
				var dbIdObj = selectObj.LoadValue() as IDbIdProvider;
				if (refToDb != null)
				{
					var dbIdRef = refToDb as IDbIdProvider;
					if (dbIdRef == null)
					{
						throw new Exception("value isn't IDbIdProvider");
					}
					// With NewObject false the current reference is updated in place; otherwise a
					// new instance of refToDb.Type carries the id, leaving the old one untouched.
					if (!NewObject())
					{
						dbIdRef.DbId = selectObj.Id;

						return dbIdRef;
					}
					var @ref = Activator.CreateInstance(refToDb.Type) as IDbIdProvider;
					@ref.DbId = selectObj.Id;

					return @ref;
				}
				if (dbIdObj != null)
				{
					dbIdObj.DbId = selectObj.Id;
				}

				return selectObj.LoadValue(NewObject());
			}
			catch(Exception ex)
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

		/// <summary>
		/// Same path as the property-grid overload, for callers that hold the descriptor directly;
		/// here every fallback returns the incoming value.
		/// </summary>
		public object EditValue(ICustomTypeDescriptor customTypeDescriptor, PropertyDescriptor propertyDescriptor, object value)
		{
			if (customTypeDescriptor == null
				|| propertyDescriptor == null)
			{
				return value;
			}
			try
			{
				object owner = customTypeDescriptor;
				if (owner is ICustomTypeDescriptor)
				{
					owner = (owner as ICustomTypeDescriptor).GetPropertyOwner(propertyDescriptor);
				}
				if (owner is IItemObject)
				{
					owner = (owner as IItemObject).Object;
				}
				IRefToDb refToDb = null;
				if (value is IObjectTypeDescriptor)
				{
					refToDb = (value as IObjectTypeDescriptor).Object as IRefToDb;
				}
				var propertyType = (refToDb != null ? refToDb.EmptyDbRef.GetType() : null) ?? propertyDescriptor.PropertyType;
				if (customTypeDescriptor.GetDataSource(propertyDescriptor, propertyType) == null)
				{
					return value;
				}
				var dataGetter = GetSelector(owner);
				if (dataGetter == null)
				{
					throw new Exception("Couldn't get object Selector!");
				}
				IDataObject selectObj = dataGetter();
				if (selectObj == null)
				{
					return value;
				}
				var dbIdObj = selectObj.LoadValue() as IDbIdProvider;
				if (refToDb != null)
				{
					var dbIdRef = refToDb as IDbIdProvider;
					if (dbIdRef == null)
					{
						throw new Exception("value isn't IDbIdProvider");
					}
					if (!NewObject())
					{
						dbIdRef.DbId = selectObj.Id;
						return dbIdRef;
					}
					var @ref = Activator.CreateInstance(refToDb.Type) as IDbIdProvider;
					@ref.DbId = selectObj.Id;

					return @ref;
				}
				if (dbIdObj != null)
				{
					dbIdObj.DbId = selectObj.Id;
				}

				return selectObj.LoadValue(NewObject());
			}
			catch (Exception ex)
			{
				ExceptionLogger.Log(ex);
			}
			return value;
		}
	}
}
