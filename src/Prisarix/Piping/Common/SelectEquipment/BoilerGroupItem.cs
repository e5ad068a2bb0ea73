/*
 * A group item whose Input is the plan object of the group's first device, cast to INetInput, or
 * null if that object is of another type.
 */
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Reflection;

namespace Prisarix.Piping.Common.SelectEquipment
{
	public sealed class BoilerGroupItem : TbDeviceGroupItemBase
	{
		public BoilerGroupItem(DeviceGroup deviceGroup) : base(deviceGroup)
		{
		}

		[SubProperty]
		public INetInput Input => DeviceGroup.FirstDeviceNode.ObjectOnPlan as INetInput;
	}
}
