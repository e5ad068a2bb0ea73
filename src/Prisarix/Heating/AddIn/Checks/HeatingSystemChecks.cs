/*
 * Groups the heating-system checks under one parent that shares a single net. It registers, in
 * order, the three input/output checks (name duplication, input without output, temperature), then
 * the boiler connection, room heat loss and room air temperature checks.
 */
using Prisarix.Acad;
using Prisarix.CAE.ChecksLib;
using Prisarix.Heating.AddIn.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.Heating.AddIn.Checks;

public sealed class HeatingSystemChecks : CaeBaseCheck
{
	public HeatingSystemChecks(IAcadNet net) : base(net)
	{
		Text = HtAddinLocalizationDictionary.СистемыОтопления.GetLocalizedString();
		NameOfCheck = HtAddinLocalizationDictionary.СистемыОтопления.GetLocalizedString();
		AddChildCheck(new HeatingInOutNameCheck(net));
		AddChildCheck(new HeatingInOutNoOutputCheck(net));
		AddChildCheck(new HeatingInOutTemperatureCheck(net));
		AddChildCheck(new HtBoilerConnectionCheck(net));
		AddChildCheck(new HtHeatLossCheck(net));
		AddChildCheck(new HtAirTemperatureCheck(net));
	}
}
