/*
 * Groups three heating-device checks under one parent: trace connection, device heat against room
 * heat, and convector heat.
 */
using Prisarix.Acad;
using Prisarix.CAE.ChecksLib;
using Prisarix.Heating.AddIn.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.Heating.AddIn.Checks;

internal sealed class HtDevicesChecks : CaeBaseCheck
{
	public HtDevicesChecks(IAcadNet net, IAcadNetService netService) : base(net)
	{
		// The service is used only by the connection check. Checking it here makes a null service
		// fail when the group is built.
		Guard.ThrowIf.Argument.IsNull(netService, nameof(netService));
		Text = HtAddinLocalizationDictionary.ПриборыОтопления.GetLocalizedString();
		NameOfCheck	= HtAddinLocalizationDictionary.ПриборыОтопления.GetLocalizedString();
		AddChildCheck(new HeatingDeviceConnectionCheck(net, netService));
		AddChildCheck(new HeatingDeviceAndRoomHeatCheck(net));
		AddChildCheck(new HtConvectorHeatCheck(net));
	}
}
