/*
 * Carries the items, tree control and sender of a context-menu click to a MenuItemClickDelegate,
 * and offers a shared empty instance.
 */
using System.Collections.Generic;
using Prisarix.Studio.Forms;

namespace Prisarix.Studio.Tree
{
	public class MenuItemClickEventArgs
	{
		private static MenuItemClickEventArgs _empty;

		/// <summary>
		/// Creates one instance on first use with an empty list and returns it from then on.
		/// Because Items has a public setter and the list is mutable, changes made through Empty
		/// reach every later user.
		/// </summary>
		public static MenuItemClickEventArgs Empty =>
			_empty ?? (_empty = new MenuItemClickEventArgs(new List<IItem>(), null, null));

		public MenuItemClickEventArgs(List<IItem> items, ITreeControl treeControl = null, object sender = null)
		{
			Items = items;
			TreeControl = treeControl;
			Sender = sender;
		}

		public List<IItem> Items { get; set; }
		public ITreeControl TreeControl { get; private set; }
		public object Sender { get; private set; }
	}
}
