/*
 * Compares each convector with its calculated load. Sectional radiators are excluded, so only
 * radiators with IsSectionRadiator false are checked. A device whose Heat is greater than its
 * CalculatedDeviceHeat gets an error entry pointing at it.
 */
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.Heating.AddIn.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.Heating.AddIn.Checks;

public sealed class HtConvectorHeatCheck : CaeBaseCheck
{
	public HtConvectorHeatCheck(IAcadNet net) : base(net)
	{
		Text = HtAddinLocalizationDictionary.ПроверкаМощностиКонвектора.GetLocalizedString();
		NameOfCheck = HtAddinLocalizationDictionary.ПроверкаСоответствияМощностиКонвектораРасчетномуЗначению.GetLocalizedString();
	}

	protected override void Check()
	{
		foreach (var heatDevice in AcadNet.Nodes.OfType<Nets.Radiators.Radiator>().Where(static x => !x.IsSectionRadiator))
		{
			var nowHeat = heatDevice.Heat;
			var equationHeat = heatDevice.CalculatedDeviceHeat;
			// Equal values pass. For example, Heat 1200 against a calculated 1000 is an error,
			// while 1000 against 1000 counts as a success.
			if (nowHeat > equationHeat)
			{
				var checkError = new CaeCheckErrorObj(string.Format(HtAddinLocalizationDictionary.МощностьКонвектора_0_Вт_МенееТребуемойРасчетнойТепловойНагрузки_1_Вт.GetLocalizedString(), equationHeat, nowHeat));
				checkError.AddErrorObj(heatDevice);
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
