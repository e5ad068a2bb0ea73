/*
 * Groups four child checks under one parent. Each child verifies that a kind of object (pipes,
 * register pipes, radiators, fixtures) is linked to the database.
 */
using Prisarix.Acad;
using Prisarix.CAE.ChecksLib;
using Prisarix.Heating.AddIn.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.Heating.AddIn.Checks;

internal sealed class HtDbLinkageChecks : CaeBaseCheck
{
	public HtDbLinkageChecks(IAcadNet net) : base(net)
	{
		Text = HtAddinLocalizationDictionary.НаличиеПривязкиКБД.GetLocalizedString();
		NameOfCheck = HtAddinLocalizationDictionary.ПроверкиНаличияПривязокОбъектовКБД.GetLocalizedString();
		AddChildCheck(new PipeDbIdSetCheck(net));
		AddChildCheck(new RegisterPipesDbIdSetCheck(net));
		AddChildCheck(new RadiatorDbIdSetCheck(net));
		AddChildCheck(new FixtureTypeAndDbIdSetCheck(net));
	}
}
