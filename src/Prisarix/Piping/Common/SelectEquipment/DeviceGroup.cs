/*
 * Holds a list of devices that match by IsEquals, with the first one serving as the group's
 * reference member.
 */
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.Piping.Common.SelectEquipment
{
	/// <summary>
	///     Группа устройств.
	/// </summary>
	public sealed class DeviceGroup
	{
		public T GetFirstDevice<T>()
			where T : class, IDeviceNode
		{
			// An empty list makes the indexer throw. A first device of another type throws
			// NullReferenceException instead of returning null.
			var typedDevice = Devices[0] as T;
			if (typedDevice == null)
			{
				throw new System.NullReferenceException();
			}
			
			return typedDevice;
		}

		public IDeviceNode FirstDeviceNode => Devices[0];

		public bool IsSuitedGroup(IDeviceNode deviceNode)
		{
			// Compares the node against the first member other than itself, so a group that is
			// empty or holds only that node never suits it.
			var firstDevice = Devices.FirstOrDefault(d => d != deviceNode);
			return firstDevice != null
			       && firstDevice.IsEquals(deviceNode);
		}

		public List<IDeviceNode> Devices { get; } = new List<IDeviceNode>();
	}
}
