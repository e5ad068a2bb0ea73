/*
 * Toolbar form of EtMenu. Both factory overrides build a ContextMenuCommandItem with the default
 * display style. They differ only in the item name and the command type.
 */
namespace Prisarix.Et {
    using Prisarix.Reflection;

    public class EtToolbar : EtMenu, IEtToolbar {
        public EtToolbar(string name)
            : base(name) {
        }

        /// <summary>
        /// Plain toolbar buttons are named "_menuItem" and get command type Default.
        /// </summary>
        public override Prisarix.Studio.Tree.ContextMenuCommandItem
            CreateMenuItem(object text, System.Enum image, Prisarix.Studio.Tree.MenuItemClickDelegate clickDelegate) {
            return new Prisarix.Studio.Tree.ContextMenuCommandItem("_menuItem", text, image, clickDelegate) {
                DisplayStyle = Studio.Tree.ItemDisplayStyle.Default, 
                CommandType = Studio.Tree.ContextMenuCommandItemType.Default
            };
        }

        /// <summary>
        /// Drop-down entries are named "_dropDownItem" and get command type Normal instead of
        /// Default.
        /// </summary>
        public override Prisarix.Studio.Tree.ContextMenuCommandItem CreateDropDownItem(object text, System.Enum image, Prisarix.Studio.Tree.MenuItemClickDelegate clickDelegate) {
            return new Studio.Tree.ContextMenuCommandItem("_dropDownItem", text, image, clickDelegate) {
                DisplayStyle = Studio.Tree.ItemDisplayStyle.Default, 
                CommandType = Studio.Tree.ContextMenuCommandItemType.Normal
            };
        }
    }
}
