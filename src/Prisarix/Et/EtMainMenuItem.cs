/*
 * Builds the push-style, image-and-text command items that a main menu shows, for both drop-down
 * entries and ordinary entries.
 */
using System;
using Prisarix.Studio.Tree;

namespace Prisarix.Et
{
    public class EtMainMenuItem : EtMenu, IEtMainMenuItem
    {
        public EtMainMenuItem(string name) : base(name)
        {
        }

        public override ContextMenuCommandItem CreateDropDownItem(object text, Enum image, MenuItemClickDelegate clickDelegate)
        {
            // The two factory methods differ only in the fixed name given to the item; each call
            // returns a new item carrying the caller's text, image and click delegate.
            var menuItem = new ContextMenuCommandItem("_dropDownItem", text, image, clickDelegate)
            {
                CommandType = ContextMenuCommandItemType.Push,
                DisplayStyle = ItemDisplayStyle.ImageAndText
            };

            return menuItem;
        }

        public override ContextMenuCommandItem CreateMenuItem(object text, Enum image, MenuItemClickDelegate clickDelegate)
        {
            var menuItem = new ContextMenuCommandItem("_menuItem", text, image, clickDelegate)
            {
                CommandType = ContextMenuCommandItemType.Push,
                DisplayStyle = ItemDisplayStyle.ImageAndText
            };
            return menuItem;
        }

    }
}
