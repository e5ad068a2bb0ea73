/*
 * Edits a property through a rename dialog and applies the change by reflection on the item behind
 * the property grid. The prompt comes from a companion property named after the property plus
 * "RenameDescription" when the item has one. Otherwise it is a localized format filled with the
 * current value. After confirmation, it calls the item's public method named "Rename" plus the
 * property name with the old and new values, then returns the new value.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using Prisarix.Kit.Localization;
using Prisarix.Kit.PropertyPage;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Utils;

namespace Prisarix.Kit.Doc_Core
{
	public sealed
		class
		RenameEditor
		:
		IModalEditor
	{
		public
		object EditValue(
			ICustomTypeDescriptor customTypeDescriptor,
			PropertyDescriptor propertyDescriptor,
			object value )
		{
			if ( value == null )
			{
				value =
					string.Empty;
			}

			var
				itemObject =
					customTypeDescriptor
						.GetPropertyOwner(
							propertyDescriptor ) as IItemObject;

			// An owner that is not an IItemObject yields null, not the old value.
			if ( itemObject == null )
			{
				return
					null;
			}

			object
				item =
					itemObject.Object;

			string
				descriptionProperty =
					$"{propertyDescriptor.Name}RenameDescription";

			var
				descriptionPropInfo =
					item
						.GetType()
						.GetProperty(
							descriptionProperty );

			var
				description =
					descriptionPropInfo != null
						? descriptionPropInfo
							.GetValue(
								item,
								new object[0] )
							.ToString()
						: string.Format(
							KitLocalizationDictionary.Для__0__
								.GetLocalizedString(),
							value );

			string
				newValue;

			if ( !CwPlatform
				.ResolveNotNull<IDocCoreUIService>()
				.ShowRenameForm(
					value.ToString(),
					description,
					out newValue ) )
			{
				// A cancelled dialog or a null new value returns the old value and calls no rename
				// method.
				return
					value;
			}

			if ( newValue == null )
			{
				return
					value;
			}

			string
				methodToCall =
					$"Rename{propertyDescriptor.Name}";

			MethodInfo
				renameMethod =
					item
						.GetType()
						.GetMethod(
							methodToCall );

			// Each property using this editor needs a matching public Rename method on its item,
			// or editing throws here.
			if ( renameMethod == null )
			{
				throw new
					Exception(
						"Couldn't find '" +
						methodToCall +
						"' method!" );
			}


			renameMethod
				.Invoke(
					item,
					new[] { value, newValue } );

			return
				newValue;
		}
	}
}
