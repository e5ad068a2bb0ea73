/*
 * Reports slot-socket loops whose devices sit on floors that do not form an unbroken run. For each
 * master slot socket in the net, the floors of its slave devices' room contours are gathered
 * without repeats, sorted and checked for gaps. A gap yields one error on the socket's parent
 * device that lists every floor; otherwise the socket counts as a success.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Extensions;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;
using Prisarix.SCS;
using System.Collections.Generic;
using System.Linq;
using Prisarix.OPS.Interfaces;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.Studio;
using Prisarix.Studio.Tree;

namespace Prisarix.OPS.CheckModule
{
	/// <summary>
	/// Проверка прокладка адресного шлейфа по этажам
	/// </summary>
	internal sealed class Ops08Check : CaeBaseCheck
	{
		public Ops08Check(IAcadNet net)
			: base(net)
		{
			Text = OpsCoreLocalizationDictionary.ПрокладкаШлейфаПоЭтажам.GetLocalizedString();
			NameOfCheck = OpsCoreLocalizationDictionary.ПроверкаПрокладкиШлейфаПоЭтажам.GetLocalizedString();
		}

		protected override void Check()
		{
			IEnumerable<IOpsSlotSocket> slotSockets = AcadNet.GetMasterSlotSockets();

			foreach (IOpsSlotSocket socket in slotSockets)
			{
				List<IOpsDevice> listOps = socket.GetSlaveDevicesByNumberDeep(true);

				const OpsLinkTypeEnum busRS485 = OpsLinkTypeEnum.RS485;
				const OpsLinkTypeEnum bus485 = OpsLinkTypeEnum.BRMirror;
				const OpsTrainTopologyTypeEnum radial = OpsTrainTopologyTypeEnum.Radial;
				// Sockets without slaves, RS485 or BRMirror links and radial topology are skipped
				// and counted neither way.
				if (listOps.Count == 0 || socket.LinkType == busRS485 || socket.LinkType == bus485 || socket.BusSlotType == radial)
					continue;

				List<int> floors = new List<int>();
				foreach (IOpsDevice opsObj in listOps)
				{
					RoomContour contour = opsObj.GetContour<RoomContour>();
					// Devices outside any room contour add no floor. Keeping floors distinct
					// matters: a repeated floor such as 2, 2 would fail the adjacency test below.
					if (contour != null && !floors.Contains(contour.RoomFloor))
						floors.Add(contour.RoomFloor);
				}

				// The adjacency test below relies on the floors being in ascending order.
				floors.InsertionSort();
				bool noSequential = false;
				for (int i = 1; i < floors.Count; i++)
				{
					// Example: for floors 1, 2, 4 the test breaks at 4, because 4 - 1 is 3, not 2.
					// With zero or one floor the loop never runs and the socket passes.
					if (floors[i] - 1 != floors[i - 1])
					{
						noSequential = true;
						break;
					}
				}
				if (noSequential)
				{
					IOpsDevice opsObj = socket.ParentObject as IOpsDevice;
					// Builds a comma-separated floor list for the message, e.g. "1, 2, 4".
					string floorsStr = string.Empty;
					foreach (int floor in floors)
					{
						if (floorsStr != string.Empty)
						{
							floorsStr += ", ";
						}
						floorsStr += floor.ToString();
					}
					CaeCheckErrorObj checkErrorObj =
						new(string.Format(OpsCoreLocalizationDictionary.КШлейфу__0__Устройства__1__ПодключеныУстройстваНаНесмежныхЭтажах__2_Этажи_.GetLocalizedString(),
						socket.Name, opsObj.Label, floorsStr));
					checkErrorObj.AddErrorObj(opsObj);
					ErrorList.Add(checkErrorObj);
					++CountErrorObject;
				}
				else
					++CountSuccObject;
			}
		}
	}
}
