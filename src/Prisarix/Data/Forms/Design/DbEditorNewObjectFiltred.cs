/*
 * Property-grid editor that lets the user pick a database object from the property's data source,
 * restricted by a filter that a T selector supplies for the owner object. The selector is resolved
 * through the injected IObjectFiltredControl; the data source shows its own selection dialog and
 * asks the selector about each candidate. The chosen row then either stamps its id into the
 * current or a new reference, or is loaded as the new value, with NewObject choosing between reuse
 * and a fresh instance. Failures are logged and the incoming value is kept.
 */
using System;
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
	public class DbEditorNewObjectFiltred<T> : UITypeEditor, IModalEditor where T : IDbEditorNewObjectFiltred
	{
		private readonly IObjectFiltredControl _objectFiltredControl;

		public DbEditorNewObjectFiltred() : this(CwPlatform.ResolveNotNull<IObjectFiltredControl>())
		{
		}

		public DbEditorNewObjectFiltred(IObjectFiltredControl objectFiltredControl)
		{
			_objectFiltredControl = objectFiltredControl;
		}

		/// <summary>
		/// Falls back to the base editor when the descriptor or data source is missing or nothing
		/// is picked.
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
				var dataSource = context.GetDataSource(propertyType);
				if (dataSource == null)
				{
					return base.EditValue(context, provider, value);
				}
				// Resolved on each edit for the unwrapped owner, so the filter is tied to that
				// owner object.
				var select = _objectFiltredControl.GetSelector<T>(owner);
				if (select == null)
				{
					throw new Exception("Couldn't Invole select method!");
				}
				// Select must return a boxed bool for every candidate; any other result fails the
				// unboxing cast and the edit ends in the catch block.
				IDataObject selectObj = dataSource.UserSelect(propertyType, filetredObj=>(bool)select.Select(filetredObj));
				if (selectObj == null)
				{
					return base.EditValue(context, provider, value);
				}
				var dbIdObj = selectObj.LoadValue() as IDbIdProvider;
				if (refToDb != null)
				{
					if(!(refToDb is IDbIdProvider))
					{
						throw new Exception("value isn't IDbIdProvider");
					}
					// NewObject false reuses the current reference and overwrites its id; true
					// builds a new instance of refToDb.Type through its parameterless constructor.
					if (!NewObject())
					{
						(refToDb as IDbIdProvider).DbId = selectObj.Id;
						return refToDb;
					}
					var @ref = Activator.CreateInstance(refToDb.Type) as IDbIdProvider;
					@ref.DbId = selectObj.Id;

					return @ref;
				}
				// Without a wrapped reference, the loaded object gets the selected id before
				// LoadValue(NewObject()) produces the result.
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

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}

		protected virtual bool NewObject()
		{
			return true;
		}

		/// <summary>
		/// Mirror of the property-grid overload for callers holding the descriptor directly; every
		/// fallback returns the incoming value instead of calling the base editor.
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
				var dataSource = customTypeDescriptor.GetDataSource(propertyDescriptor, propertyType);
				if (dataSource == null)
				{
					return value;
				}
				var select = _objectFiltredControl.GetSelector<T>(owner);
				if (select == null)
				{
					throw new Exception("Couldn't Invole select method!");
				}
				IDataObject selectObj = dataSource.UserSelect(propertyType, filetredObj => (bool)select.Select(filetredObj));
                if (selectObj == null)
				{
					return value;
				}
				var dbIdObj = selectObj.LoadValue() as IDbIdProvider;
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
