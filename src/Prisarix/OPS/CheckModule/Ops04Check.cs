/*
 * Finds cable-connected slave devices of master bus devices that cannot be reached through the bus
 * net's item tree. For each master slot socket, its numbered slave list is compared with the
 * devices collected by walking the bus net from its root item. Each slave left over gets one error
 * naming it and the master device. Success is counted once per socket, but errors are counted once
 * per missing device.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.OPS.Extensions;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;
using Prisarix.SCS;
using System.Collections.Generic;
using System.Linq;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.OPS.Interfaces.BusNet;
using Prisarix.Studio.Tree;

namespace Prisarix.OPS.CheckModule
{
	/// <summary>
	/// Подключение устройств трассами
	/// </summary>
	internal sealed class Ops04Check : CaeBaseCheck
	{
		public Ops04Check(IAcadNet net)
			: base(net)
		{
			Text = OpsCoreLocalizationDictionary.ПодключениеУстройствТрассами.GetLocalizedString();
			NameOfCheck = WireCommonLocalizationDictionary.ТрассаНеПодключена.GetLocalizedString();
		}

		protected override void Check()
		{
			foreach (IBusDevice device in AcadNet.Nodes.OfType<IBusDevice>().Where(x => x.IsMasterDevice))
			{
				foreach (IOpsSlotSocket slotSocket in device.GetMasterSlotSockets())
				{
					// Sockets with no slaves, or with a connection type other than cable, are
					// counted neither as success nor as error.
					if (slotSocket.SlaveList.Count is 0 || slotSocket.ConnectionType is not Db.Enums.OpsSlotSocketConnectionType.Cable)
						continue;
					List<IOpsDevice> listSlaveDevices = GetSlaveDevices(slotSocket.BusNet.RootItem);
					List<IOpsDevice> slaveOpsDevices = slotSocket.GetSlaveDevicesByNumberDeep(true);
					// Example: slaves A, B, C and tree devices A, C leave B, which is reported.
					// Tree devices that are not slaves of this socket are ignored.
					foreach (IOpsDevice ops in listSlaveDevices)
						if (slaveOpsDevices.Contains(ops))
							slaveOpsDevices.Remove(ops);
					if (slaveOpsDevices.Count != 0)
					{
						foreach (IOpsDevice ops in slaveOpsDevices)
						{
							CaeCheckErrorObj checkErrorObj = new(
								string.Format(OpsCoreLocalizationDictionary.Устройства__0__И__1__НеСоединеныТрассами.GetLocalizedString(),
								ops.TitleName, device.TitleName));
							checkErrorObj.AddErrorObj(ops);
							checkErrorObj.AddErrorObj(device);
							ErrorList.Add(checkErrorObj);
							++CountErrorObject;
						}
					}
					else
						++CountSuccObject;
				}
			}
		}
		/// <summary>
		/// Walks the tree depth-first and collects each child's subtree before the child itself. A
		/// bus point whose main object is a device adds that device and also its child devices. An
		/// item that is not composite yields an empty list.
		/// </summary>
		private List<IOpsDevice> GetSlaveDevices(IItem item)
		{
			if (item is not IItemComposite complex)
				return new List<IOpsDevice>();
			
			List<IOpsDevice> list = new List<IOpsDevice>();
			foreach (IItem child in complex.Children)
			{
				list.AddRange(GetSlaveDevices(child));
				if ((child as IBusPointItem)?.MainObject is IOpsDevice device)
				{
					list.Add(device);
					list.AddRange(device.GetChildren<IOpsDevice>());
				}
			}
			return list;
		}
	}
}
