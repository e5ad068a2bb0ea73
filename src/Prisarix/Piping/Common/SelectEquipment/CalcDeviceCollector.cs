/*
 * Gathers the device nodes of one net input into groups of matching devices.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Extensions;

namespace Prisarix.Piping.Common.SelectEquipment
{
	public class CalcDeviceCollector
	{
		public CalcDeviceCollector(Ifaces.INetInput netInput)
		{
			NetInput = netInput;
		}

		public List<DeviceGroup> DeviceGroups { get; } = new List<DeviceGroup>();

		public Ifaces.INetInput NetInput { get; }

		public void AddDevice(IDeviceNode deviceNode)
		{
			// A node joins the first existing group whose IsSuitedGroup accepts it, or else starts
			// a new group. Groups therefore keep insertion order, and a node never lands in two
			// groups.
			var targetGroup = DeviceGroups.FirstOrDefault(d => d.IsSuitedGroup(deviceNode));
			if (targetGroup == null)
			{
				targetGroup = new DeviceGroup();
				DeviceGroups.Add(targetGroup);
			}

			targetGroup.Devices.Add(deviceNode);
		}

		public void AddDeviceRange(IEnumerable<IDeviceNode> deviceNode)
		{
			deviceNode.ForEach(AddDevice);
		}
	}
}
