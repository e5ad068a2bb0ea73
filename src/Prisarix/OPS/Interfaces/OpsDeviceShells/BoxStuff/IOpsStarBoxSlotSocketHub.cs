/*
 * Declares a hub and its two endpoint kinds. The hub refers to its slot socket through an
 * AcadObjectRef. An input exposes one IOpsSlotSocket. An output exposes the slave slot sockets it
 * feeds, plus an editable out number and cord.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markable;
using Prisarix.CAE.Module.BuildingModel.RoomServices;
using Prisarix.OPS.Localization;
using Prisarix.SCS;

namespace Prisarix.OPS.Interfaces.OpsDeviceShells.BoxStuff
{
	public interface IOpsStarBoxSlotSocketHub : IBusDevice, IOpsBoxHubContacts, ILabeledObject, IBuildingInfoMark, IPortMaster
	{
		[Markable(ObjectLibOpsLocalizationDictionary.TrainNumber)]
		string TrainName { get; }

		[Markable(ObjectLibOpsLocalizationDictionary.EquipType)]
		string HubDeviceName { get; }

		[Markable(ObjectLibOpsLocalizationDictionary.EquipType)]
		string HubName { get; }

		AcadObjectRef SlotSocket { get; }

		int NumberOfOuts { get; set; }

		void DeviceAttributesChanged();
	}

	public interface IOpsStarBoxSlotSocketHubIn : IAcadData
	{
		IOpsSlotSocket SlotSocket { get; }
	}

	public interface IOpsStarBoxSlotSocketHubOut : IAcadData,
		IOpsBoxHubContacts
	{		
		/// <summary>
		/// The list is read-only, so callers cannot add or remove slaves through this interface.
		/// </summary>
		IReadOnlyList<IOpsSlotSocket> SlaveSlotSockets { get; }

		string OutNumber { get; set; }

		ScsCord UsingCord { get; set; }
	}
}
