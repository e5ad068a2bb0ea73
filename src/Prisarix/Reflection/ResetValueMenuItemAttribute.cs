/*
 * Adds a single context-menu item that resets a property to the default value of its type: 0 for
 * int, false for bool, null for any class.
 */
namespace Prisarix.Reflection
{
	using System.Collections.Generic;
	using System.ComponentModel;
	using Kit.Localization;
	using Platform.Localization;
	using Studio.Tree;

	public sealed class ResetValueMenuItemAttribute : AdvancedMenuItemAttribute
	{
		private object GetDefault(System.Type t)
		{
			// Finds the private generic helper, closes it over t and invokes it, which returns the
			// boxed default of t.
			return GetType().GetMethod(nameof(GetDefaultGeneric), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
						?.MakeGenericMethod(t).Invoke(this, null);
		}

		private T GetDefaultGeneric<T>()
		{
			return default;
		}
		
		public override IEnumerable<ContextMenuCommandItem> GetMenuItems(PropertyDescriptor property, object instance)
		{
			var list = new List<ContextMenuCommandItem>();

			// The default is computed once, when the menu is built, and captured by the click
			// handler.
			var reset = this.GetDefault(property.PropertyType);
			var menuitem = new ContextMenuCommandItem("_resetValue", KitLocalizationDictionary.СброситьЗначение.GetLocalizedString(), null, null);

			menuitem.ClickDelegate += args =>
			{
				property.SetValue(instance, reset);
			};

			list.Add(menuitem);

			return list;
		}
	}
}
