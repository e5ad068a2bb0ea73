/*
 * Declares a factory that makes a group item for a device group.
 */
namespace Prisarix.Piping.Common.SelectEquipment
{
    public interface ITbDeviceGroupItemFactory
    {
        TbDeviceGroupItemBase CreateGroupItem(DeviceGroup deviceGroup);
    }
}
