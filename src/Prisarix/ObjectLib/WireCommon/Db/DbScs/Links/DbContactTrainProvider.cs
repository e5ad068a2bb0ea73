/*
 * Base class for catalog items that carry contact trains, with a menu command to add a train.
 * Every train action goes through one static TrainResolver that outside code sets and every
 * instance and subclass shares. While no resolver is set, adding and renumbering do nothing and
 * the menu gets no add command. Building the copy menu item also renumbers links.
 */
using System;
using System.Collections.Generic;
using Prisarix.Data;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;

namespace Prisarix.ObjectLib.WireCommon.Db.DbScs.Links
{
    [ItemSerializable]
    public abstract class DbContactTrainProvider : DbKit
    {
        /// <summary>
        /// Shared by all instances. The setter is public but the getter is private, so only this
        /// class reads it. Null switches the train features off.
        /// </summary>
        public static IOpsTrainKitItemResolver TrainResolver { private get; set; }

        protected DbContactTrainProvider()
        {
            IsCategorized = true;
        }

        private void AddTrainClick(MenuItemClickEventArgs eventArgs)
        {
            TrainResolver?.AddTrainClick(eventArgs, this);
        }

        protected override void AddCopyMenuItem(bool onlyImage,
			List<ContextMenuCommandItem> menuItems, object itemText, Enum itemImage)
        {
            base.AddCopyMenuItem(onlyImage, menuItems, itemText, itemImage);
            // The base copy items are added first, then links are renumbered through the resolver.
            // This runs each time the copy menu item is added.
            RenumberLinks();
        }

		public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
		{
			List<ContextMenuCommandItem> items = base.GetMenuItems(isReadOnly);
			// A read-only tree or a missing resolver gets the base menu back unchanged.
			if (!isReadOnly && TrainResolver != null)
			{
				string itemText = WireCommonLocalizationDictionary.ДобавитьПодключение.GetLocalizedString();
				var addTrainItem = new ContextMenuCommandItem(
                    "_addTrain", itemText, null, null)
				{
                    ToolTip = itemText,
					Image = Prisarix.ObjectLib.WireCommon.Db.Images.AddOpsSlotSocket
				};
				// A click goes through AddTrainClick to the resolver, with this item as the
				// target.
				addTrainItem.ClickDelegate += AddTrainClick;
				items.Add(addTrainItem);
			}
			return items;
		}

        public void AddTrain(object obj)
        {
            TrainResolver?.AddTrain(obj, this);
        }

        public void RenumberLinks()
        {
            TrainResolver?.RenumberLinks(this);
        }
    }
}
