/*
 * Base tree item for a group of devices: on creation it adds one child item per device and marks
 * itself categorized. Its text, category, icon and selection come from the group's first device.
 * Add and Remove change both the child items and the group's device list, keeping the two in step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Studio.Tree;


namespace Prisarix.Piping.Common.SelectEquipment
{
    public class TbDeviceGroupItemBase: ItemComposite
    {
        #region Constructors

        public TbDeviceGroupItemBase(DeviceGroup deviceGroup)
        {
            Guard.ThrowIf.Argument.IsNull(deviceGroup, "deviceGroup");

            DeviceGroup = deviceGroup;

            // DeviceGroup must be set first, since the init step reads its devices.
            InitDeviceGroupItem();
        }

        #endregion Constructors

        #region Methods

        private  void InitDeviceGroupItem()
        {
            foreach (var device in DeviceGroup.Devices)
                Children.Add(new TbDeviceItem(device) { IsVisible = IsDeviceVisible() });

            IsCategorized = true;
            OnCategoryChanged();
        }

        protected virtual bool IsDeviceVisible()
        {
            // A device row is hidden only when the first device is processed and has no errors.
            return !DeviceGroup.FirstDeviceNode.IsProcessed || DeviceGroup.FirstDeviceNode.Errors.Any(); 
        }

        #endregion Methods

        #region Properties

        public DeviceGroup DeviceGroup { get; }

        protected IEnumerable<TbDeviceItem> DeviceItems
        {
            get { return Children.OfType<TbDeviceItem>(); }
        }

        private double Count
        {
            // Sums the child counts and rounds to two decimals; e.g. 0.333 and 0.5 give 0.833,
            // shown as 0.83.
            get { return Math.Round(Children.OfType<TbDeviceItem>().Sum(d => d.Count), 2); }
        }

        public override IEnumerable<Enum> Images
        {
            get
            {
                return new List<Enum>
                {
                    DeviceGroup.FirstDeviceNode.Errors.Any() ? Prisarix.CAE.Images.NetCalculatedWithErrorObjectHollow : Prisarix.CAE.Images.NetCalculatedObjectHollow
                };
            }
        }

        protected virtual bool IsSelected
        {
            get { return DeviceGroup.FirstDeviceNode.IsSelected; }
        }

        public override string Text
        {
            // E.g. title "Valve", count 3 and unit "pcs" give "Valve, [3 pcs]"; a group with no
            // devices shows empty text.
            get { return DeviceGroup.Devices.Any() ? $"{DeviceGroup.FirstDeviceNode.Title}, [{Count} {DeviceGroup.FirstDeviceNode.MeasureUnit}]" : string.Empty; }
        }

        public override string Category
        {
            get { return DeviceGroup.FirstDeviceNode.Category; }
        }

        #endregion Properties

        /// <summary>
        /// Обновляет текст и изображение устройства в дереве на панеле свойств
        /// </summary>
        public void RefreshInTree()
        {
            OnTextChanged();
            OnImagesChanged();
        }

        public void Add(TbDeviceItem deviceItem)
        {
            Guard.ThrowIf.Argument.IsNull(deviceItem, "deviceItem");
            Children.Add(deviceItem);
            DeviceGroup.Devices.Add(deviceItem.Device);
        }

        public void Remove(TbDeviceItem deviceItem)
        {
            Guard.ThrowIf.Argument.IsNull(deviceItem, "deviceItem");
            Children.Remove(deviceItem);
            DeviceGroup.Devices.Remove(deviceItem.Device);
        }
    }
}
