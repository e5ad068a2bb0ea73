using System;
using System.Collections.Generic;

namespace Prisarix.Studio.Tree
{
	/// <summary>
	/// A menu that holds commands and builds new ones into itself.
	/// </summary>
	public interface IContextMenuCommandItemCollection
	{
		/// <summary>
		/// Commands of the menu, in order.
		/// </summary>
		List<ContextMenuCommandItem> CommandItems { get; }

		/// <summary>
		/// Appends a separator and returns it.
		/// </summary>
		ContextMenuCommandItem AddSeparatorItem();

		/// <summary>
		/// Appends a command with the given text and returns it.
		/// </summary>
		ContextMenuCommandItem AddMenuItem(object text);

		/// <summary>
		/// Appends a command with the given text and image and returns it.
		/// </summary>
		ContextMenuCommandItem AddMenuItem(object text, Enum image);

		/// <summary>
		/// Appends a command with the given text, image and click handler and returns it.
		/// </summary>
		ContextMenuCommandItem AddMenuItem(object text, Enum image, MenuItemClickDelegate clickDelegate);

		/// <summary>
		/// Appends a drop-down command with the given text, image and click handler and returns it.
		/// </summary>
		ContextMenuCommandItem AddDropDownItem(object text, Enum image, MenuItemClickDelegate clickDelegate);
	}
}
