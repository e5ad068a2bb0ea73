/*
 * Pump group item whose device rows are shown regardless of calculation state or errors.
 */
namespace Prisarix.Piping.Common.SelectEquipment
{
    public sealed class TbPumpGroupItem : TbDeviceGroupItem
    {
        public TbPumpGroupItem(DeviceGroup deviceGroup)
            : base(deviceGroup)
        {
        }
        protected override bool IsDeviceVisible()
        {
            return true;
        }
    }
}
