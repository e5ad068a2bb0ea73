/*
 * Leaf tree item for one device that shows its title and a joint icon and offers a context menu
 * command to show the device's plan object. The command walks up to the enclosing NetInputItem and
 * calls its ShowObjects delegate. SetDbId and SetAutoSelect let the owning group item push values
 * down to the device.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;
using Prisarix.Acad.Localization;


namespace Prisarix.Piping.Common.SelectEquipment
{
    public sealed class TbDeviceItem : ItemComposite
    {
        #region Constructors

        public TbDeviceItem(IDeviceNode device)
        {
            Guard.ThrowIf.Argument.IsNull(device, "device");

            Device = device;
        }

        #endregion Constructors

        #region Properties

        public IDeviceNode Device { get; }

        private IAcadObject Object
        {
            get { return Device.ObjectOnPlan; }
        }

        public double Count
        {
            get { return Device.Count; }
        }

        #endregion Properties

        #region Methods

        public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
        {
            List<ContextMenuCommandItem> menuItems = base.GetMenuItems(isReadOnly);
            menuItems.Add(new ContextMenuCommandItem("_showOnPlan", CadToolwareLocalizationDictionary.ПоказатьНаПлане.GetLocalizedString(), Prisarix.CAE.Images.ShowOnPlan, ShowOnPlan));
            return menuItems;
        }

        private void ShowOnPlan(MenuItemClickEventArgs eventargs)
        {
            var inputItem = GetParent<NetInputItem>(this);

            // Does nothing when there is no NetInputItem ancestor or it has no ShowObjects
            // delegate.
            if (inputItem?.ShowObjects == null)
                return;

            if (eventargs.Items.Count == 0)
                return;

            // Acts on the first clicked item, which need not be this one; that item must be a
            // TbDeviceItem with an object on the plan.
            var deviceItem = eventargs.Items[0] as TbDeviceItem;

            if (deviceItem?.Object == null)
                return;

            // Passes the object's main owner node, not the object itself.
            inputItem.ShowObjects(new List<IAcadNode> { deviceItem.Object.MainAcadNodeOwner });
        }

        #endregion Methods

        internal void SetDbId(int dbId)
        {
            Device.DbId = dbId;
            // Refreshes only this row's text; the group item refreshes its own text and image.
            OnTextChanged();
        }

        public override IEnumerable<System.Enum> Images
        {
            get { return new List<System.Enum> { Prisarix.Piping.Common.Images.Joint }; }
        }

        public override string Text
        {
            get { return Device.Title; }
        }

        public void SetAutoSelect(bool val)
        {
            var calcDevice = Device as ICalcDeviceNode;

            // Devices that are not calculated devices ignore the call.
            if (calcDevice == null)
                return;

            calcDevice.AutoSelect = val;
        }
    }
}
