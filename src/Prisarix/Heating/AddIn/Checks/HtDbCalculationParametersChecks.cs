/*
 * Groups the checks of calculation parameters stored in the database under one parent. It
 * registers eight child checks in a fixed order. Three of them also receive the building model
 * object collection, and the rest work from the net alone.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.CAE.ChecksLib;
using Prisarix.Heating.AddIn.Localization;
using Prisarix.Piping.Common.Checks;
using Prisarix.Platform.Localization;

namespace Prisarix.Heating.AddIn.Checks;

internal sealed class HtDbCalculationParametersChecks : CaeBaseCheck
{
	public HtDbCalculationParametersChecks(IAcadNet net, IReadOnlyCollection<IBuildingModelObject> buildingModelObjects) : base(net)
	{
		Text = HtAddinLocalizationDictionary.РасчетныеПараметры.GetLocalizedString();
		NameOfCheck = HtAddinLocalizationDictionary.ПроверкиЗаданияРасчетныхПараметровВБД.GetLocalizedString();
		// The same collection instance is handed to every child check that needs it, so none of
		// them reloads the model objects.
		AddChildCheck(new HtLocalResistanceCoefCheck(net, buildingModelObjects));
		AddChildCheck(new HtRadiatorsLocalResistanceCheck(net));
		AddChildCheck(new SmoothPipeCaseLocalResistanceCheck(net));
		AddChildCheck(new CollectorLocalResistanceCheck(net));
		AddChildCheck(new HtRadiatorsSizesCheck(net));
		AddChildCheck(new HtFixtureBalancingParametersCheck(net, buildingModelObjects));
		AddChildCheck(new HtTubeCalculationParametersCheck(net, buildingModelObjects));
		AddChildCheck(new InsulationDuCheck(net));
	}
}
