/*
 * Checks the valve parameters needed for automatic balancing. The valves come from the database
 * objects of enabled fixture models. DbParametersChecker receives this check together with two
 * rules, each pairing a localized message with a condition on the valve. The first rule concerns
 * the pressure range and the second the throughput (Kv) range.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.CAE.ChecksLib;
using Prisarix.Extensions;
using Prisarix.Heating.AddIn.Localization;
using Prisarix.Piping.Common.Module.BuildingModel.ModelObjects;
using Prisarix.PipingDB.Valves;
using Prisarix.Platform.Localization;
using Prisarix.WS.DbObjects;

namespace Prisarix.Heating.AddIn.Checks;

public sealed class HtFixtureBalancingParametersCheck : HtBuildingModelObjectsCheck
{
	public HtFixtureBalancingParametersCheck(IAcadNet net, IReadOnlyCollection<IBuildingModelObject> modelObjects) : base(net, modelObjects)
	{
		Text = HtAddinLocalizationDictionary.УстановкаРасчетныхПараметровКлапановВБД.GetLocalizedString();
		NameOfCheck = HtAddinLocalizationDictionary.ПроверкаЗаданияПараметровНеобходимыхДляАвтоматическойБалансировки.GetLocalizedString();
	}

	protected override void Check()
	{
		// Each condition holds only when both bounds are non-zero and the minimum is strictly
		// below the maximum. For example, pressures 0 and 10 fail, 10 and 5 fail, and 5 and 10
		// hold.
		new DbParametersChecker<DbValve>(this,
			new List<CheckerInfo<DbValve>>
			{
				new(HtAddinLocalizationDictionary.НекорректноЗаданДиапазонДопустимыхДавленийКлапана__0__.GetLocalizedString(), fixture => !(fixture.MinPreassure).IsZero() && !(fixture.MaxPreassure).IsZero() && fixture.MinPreassure < fixture.MaxPreassure),
				new(HtAddinLocalizationDictionary.НекорректноЗаданДиапазонДопустимыхХарактеристикПропускнойСпособностиКлапана__0__.GetLocalizedString(), fixture => !(fixture.MinKv).IsZero() && !(fixture.MaxKv).IsZero() && fixture.MinKv < fixture.MaxKv)
			}).Check(GetObjectsForCheck());
	}

	private IEnumerable<DbValve> GetObjectsForCheck()
	{
		// Disabled fixtures are skipped, and any fixture whose Db object is not a DbValve drops
		// out. Distinct removes duplicates by default equality, so a valve shared by several
		// fixtures is passed only once.
		return ModelObjects.OfType<TbFixtureElementModel>().Where(f => f.IsEnable).Select(f => f.Db).OfType<DbValve>().Distinct();
	}
}
