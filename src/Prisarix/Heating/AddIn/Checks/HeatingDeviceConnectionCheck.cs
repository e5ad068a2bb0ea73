/*
 * Reports heating devices that are not attached to any trace. Each HeatingReDrawableDevice node in
 * the net is passed to the net service, which returns its connected traces. A device with no
 * traces gets its own error entry pointing at that device and adds one to the error count. Every
 * other device adds one to the success count.
 */
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.Heating.AddIn.Localization;
using Prisarix.Heating.Nets.Radiators;
using Prisarix.Platform.Localization;

namespace Prisarix.Heating.AddIn.Checks;

/// <summary>
/// Класс-проверка на то, что приборы отопления подключены к трассам
/// </summary>
public sealed class HeatingDeviceConnectionCheck : CaeBaseCheck
{
	//Сервис, позволяющий получить информацию о трассах, с которыми связан узел
	private readonly IAcadNetService _netService;

	public HeatingDeviceConnectionCheck(IAcadNet net, IAcadNetService netService) : base(net)
	{
		// A null service fails here, at construction, rather than later when Check runs.
		Guard.ThrowIf.Argument.IsNull(netService, nameof(netService));
		_netService = netService;
		Text = HtAddinLocalizationDictionary.ПодключениеПриборовОтопления.GetLocalizedString();
		NameOfCheck = HtAddinLocalizationDictionary.ПодключениеПриборовОтопленияОписание.GetLocalizedString();
	}

	protected override void Check()
	{
		foreach (var device in AcadNet.Nodes.OfType<HeatingReDrawableDevice>())
		{
			// Only an empty trace list counts as unconnected. A single connected trace is enough
			// for the device to pass.
			if (_netService.GetConnectedTraces(device).Count == 0)
			{
				var checkError = new CaeCheckErrorObj(string.Format(HtAddinLocalizationDictionary.ПриборОтопленияНеПодключен__0__.GetLocalizedString(), device.TitleName));
				checkError.AddErrorObj(device);
				ErrorList.Add(checkError);
				CountErrorObject++;
			}
			else
			{
				CountSuccObject++;
			}
		}
	}
}
