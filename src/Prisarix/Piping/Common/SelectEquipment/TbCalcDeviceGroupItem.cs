/*
 * Tree item for a group of calculated devices that adds an AutoSelect property and ties the
 * selected state to it. AutoSelect is read from the group's first calculated device but written to
 * every device in the group.
 */
using Prisarix.PipingDB;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Platform;
using Prisarix.Reflection;
using Prisarix.Kit.Reflection;
using static Prisarix.Piping.Common.Base.PropertyVisible.PropertyVisible;
using Prisarix.Piping.Common.Localization;
using Prisarix.Piping.Common.SelectEquipment.ViewModel;
using Prisarix.Piping.Common.Base.PropertyVisible;

namespace Prisarix.Piping.Common.SelectEquipment
{
    public class TbCalcDeviceGroupItem : TbDeviceGroupItem
    {
        public TbCalcDeviceGroupItem(DeviceGroup deviceGroup)
            : base(deviceGroup)
        {

        }

        ICalcDeviceNode CalcDevice
        {
            get { return DeviceGroup.GetFirstDevice<ICalcDeviceNode>(); }
        }

        [Property(Text = PipingCommonLocalizationDictionary.ПодбиратьДиаметр, Category = PlatformPropertyCategories.Specific)]
        [DynamicPropertyFilter(typeof(HideTbCalcDeviceGroupItemAutoSelect))]
        public bool AutoSelect
        {
            get { return CalcDevice.AutoSelect; }
            set
            {
                SetAutoSelect(value);
                // Refreshes the group's tree image after the devices change.
                OnImagesChanged();
            }
        }

        private void SetAutoSelect(bool value)
        {
            foreach (var deviceItem in DeviceItems)
            {
                deviceItem.SetAutoSelect(value);
            }
        }

        protected override bool IsSelected
        {
            get
            {
                // Example: DbId 5 with AutoSelect off gives true, while with AutoSelect on the
                // result is the first device's own IsSelected; DbId 0 gives false either way.
                if (DbId <= 0)
                    return false;

                return !CalcDevice.AutoSelect || base.IsSelected;
            }
        }
    }
}
