/*
 * Holds a list of context-menu commands and offers Create and Add helpers for plain and drop-down
 * items. Derived types decide the concrete item through the two abstract three-argument factories.
 * Every shorter overload fills the missing arguments with an empty text, a null image and a null
 * click handler, then forwards to those factories. Add methods create an item the same way and
 * then append it to CommandItems; Create methods return the item without storing it.
 */
using System;
using System.Collections.Generic;
using Prisarix.Kit.ContextMenu;

namespace Prisarix.Studio.Tree
{
	public abstract class ContextMenuCommandCollection : IContextMenuCommandItemCollection
	{
		/// <summary>
		/// Child commands in insertion order; each Add method appends here and returns the same
		/// instance it added.
		/// </summary>
		public List<ContextMenuCommandItem> CommandItems { get; } = new List<ContextMenuCommandItem>();

		#region Create

		/// <summary>
		/// Single point where derived types build a plain item; every CreateMenuItem and
		/// AddMenuItem overload ends here.
		/// </summary>
		public abstract ContextMenuCommandItem CreateMenuItem(object text, Enum image, MenuItemClickDelegate clickDelegate);

		public abstract ContextMenuCommandItem CreateDropDownItem(object text, Enum image, MenuItemClickDelegate clickDelegate);

		/// <summary>
		/// Separators are always ContextMenuSeparator instances and never go through the abstract
		/// factories.
		/// </summary>
		public ContextMenuCommandItem CreateSeparatorItem()
		{
			return new ContextMenuSeparator();
		}

		public ContextMenuCommandItem CreateMenuItem()
		{
			return CreateMenuItem(string.Empty, null, null);
		}

		public ContextMenuCommandItem CreateDropDownItem()
		{
			return CreateDropDownItem(string.Empty, null, null);
		}

		public ContextMenuCommandItem CreateMenuItem(object text)
		{
			return CreateMenuItem(text, null, null);
		}

		public ContextMenuCommandItem CreateDropDownItem(object text)
		{
			return CreateDropDownItem(text, null, null);
		}

		public ContextMenuCommandItem CreateMenuItem(object text, Enum image)
		{
			return CreateMenuItem(text, image, null);
		}

		public ContextMenuCommandItem CreateDropDownItem(object text, Enum image)
		{
			return CreateDropDownItem(text, image, null);
		}

		#endregion

		#region Add

		/// <summary>
		/// Unlike the other Add methods, this one does not forward to an overload but builds the
		/// separator directly.
		/// </summary>
		public ContextMenuCommandItem AddSeparatorItem()
		{
			var result = CreateSeparatorItem();
			CommandItems.Add(result);
			return result;
		}

		public ContextMenuCommandItem AddMenuItem()
		{
			return AddMenuItem(string.Empty, null, null);
		}

		public ContextMenuCommandItem AddDropDownItem()
		{
			return AddDropDownItem(string.Empty, null, null);
		}

		public ContextMenuCommandItem AddMenuItem(object text)
		{
			return AddMenuItem(text, null, null);
		}

		public ContextMenuCommandItem AddDropDownItem(object text)
		{
			return AddDropDownItem(text, null, null);
		}

		public ContextMenuCommandItem AddMenuItem(object text, Enum image)
		{
			return AddMenuItem(text, image, null);
		}

		public ContextMenuCommandItem AddDropDownItem(object text, Enum image)
		{
			return AddDropDownItem(text, image, null);
		}

		/// <summary>
		/// Builds the item through the overridable factory, appends it to CommandItems, and returns
		/// it so callers can set further properties.
		/// </summary>
		public ContextMenuCommandItem AddMenuItem(object text, Enum image, MenuItemClickDelegate clickDelegate)
		{
			var result = CreateMenuItem(text, image, clickDelegate);
			CommandItems.Add(result);
			return result;
		}

		public ContextMenuCommandItem AddDropDownItem(object text, Enum image, MenuItemClickDelegate clickDelegate)
		{
			var result = CreateDropDownItem(text, image, clickDelegate);
			CommandItems.Add(result);
			return result;
		}

		#endregion
	}
}
