/*
 * Checks that every room with a heating extension has a positive air temperature. Rooms are taken
 * from the RoomContour nodes of the net. A room whose temperature is missing, or is zero or below,
 * gets an error entry pointing at the room. Other rooms with an extension count as successes.
 */
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Heating.AddIn.Localization;
using Prisarix.Heating.Nets.Calc.Extensions;
using Prisarix.Platform.Localization;

namespace Prisarix.Heating.AddIn.Checks;

public sealed class HtAirTemperatureCheck : CaeBaseCheck
{
	public HtAirTemperatureCheck(IAcadNet net) : base(net)
	{
		Text = HtAddinLocalizationDictionary.ТемператураВоздухаВПомещениях.GetLocalizedString();
		NameOfCheck = HtAddinLocalizationDictionary.ПроверкаУстановкиТемпературыВоздухаВПомещениях.GetLocalizedString();
	}

	protected override void Check()
	{
		foreach (var room in AcadNet.Nodes.OfType<RoomContour>())
		{
			var extension = room.GetExtension<HeatingRoomExtension>();
			// Rooms without a heating extension are skipped. They count neither as a success nor
			// as an error.
			if (extension == null)
			{
				continue;
			}

			// Both a missing value and a value of 0 or below are errors. For example, 0 fails and
			// 20 passes.
			if (!extension.AirTemperature.HasValue || extension.AirTemperature.Value <= 0)
			{
				//Блок ошибки
				var checkError = new CaeCheckErrorObj(string.Format(HtAddinLocalizationDictionary.НеЗаданаТемператураВоздухаПомещения_0_.GetLocalizedString(), room.TitleName));
				checkError.AddErrorObj(room);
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
