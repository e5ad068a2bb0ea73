/*
 * Checks that every room with a heating extension has a positive heat loss. Rooms are taken from
 * the RoomContour nodes of the net. A room whose Heat is zero or below gets an error entry
 * pointing at the room, and every other such room counts as a success.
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

public sealed class HtHeatLossCheck : CaeBaseCheck
{
	public HtHeatLossCheck(IAcadNet net) : base(net)
	{
		Text = HtAddinLocalizationDictionary.ТеплопотериВПомещениях.GetLocalizedString();
		NameOfCheck = HtAddinLocalizationDictionary.ПроверкаУстановкиТеплопотерьВПомещениях.GetLocalizedString();
	}

	protected override void Check()
	{
		foreach (var room in AcadNet.Nodes.OfType<RoomContour>())
		{
			var extension = room.GetExtension<HeatingRoomExtension>();
			// Rooms without a heating extension are skipped and add to neither count.
			if (extension == null)
			{
				continue;
			}


			// Zero is treated as not set. For example, a Heat of 0 is an error and 850 passes.
			if (extension.Heat <= 0)
			{
				var checkError = new CaeCheckErrorObj(string.Format(HtAddinLocalizationDictionary.НеЗаданаТеплопотеряПомещения_0_.GetLocalizedString(), room.TitleName));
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
