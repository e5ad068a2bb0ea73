/*
 * Sort table for the UGO base, shown as an item whose context menu offers to sort its children by
 * their text. CreateItem produces another UgoSortTable, so copies made by the base class keep this
 * type.
 */
using System.Collections.Generic;
using Prisarix.Acad.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Studio;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;

namespace Prisarix.Acad
{
	[ItemSerializable(Name = "UgoSortTable")]
	public sealed class UgoSortTable : SortTableItem
	{
		public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
		{
			List<ContextMenuCommandItem> commands = new List<ContextMenuCommandItem>();
			// The menu is empty when there are no children, because there would be nothing to
			// sort.
			if (Children.Count > 0)
			{
				string text = LocalizationManagerExtension.GetLocalizedString(PlatformLocalizationDictionary.Сортировка_элементов);
				ContextMenuCommandItem childCommand = new ContextMenuCommandItem("_sortChildren", text, Prisarix.Platform.Images.Categorized, SortChildItems);
				commands.Add(childCommand);
			}
			return commands;
		}

		public UgoSortTable()
		{
			Text = LocalizationManagerExtension.GetLocalizedString(CadToolwareLocalizationDictionary.БазаУГО);
			OwnExpandFlag = true;
		}

		public override IEnumerable<System.Enum> Images
		{
			get
			{
				return new List<System.Enum> { Prisarix.Platform.Images.DefaultItem };
			}
		}

		/// <summary>
		/// Returns a fresh instance of this type for the base class to fill.
		/// </summary>
		protected override IItem CreateItem()
		{
			return new UgoSortTable();
		}

		private void SortChildItems(MenuItemClickEventArgs menuItemClick)
		{
			// Reorders the children in place by comparing their Text values.
			CollectionUtills.InsertionSort(Children, new ItemTextSorter<IItem>());
		}
	}
}
