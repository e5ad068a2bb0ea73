/*
 * Wraps a fixture element as a node of the heating calculation network and links it to its
 * database fixture record. AutoSelectDb records the diameter of a given pipe and, when that
 * differs from the current record, may switch the fixture's DbId to a record chosen by the
 * selector. CopyParamsToOwner then writes the DbId back to the owning drawing object, and
 * CopyParamsToView pushes diameter, tooltip and calculation flags to the view. The copy methods
 * show a new selection only if they run after AutoSelectDb.
 */
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.Heating.Nets.Calc.IFaces;
using Prisarix.Piping;
using Prisarix.Piping.BuildingModel;
using Prisarix.Piping.Common.BuildingModel;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Piping.Common.Module.BuildingModel.ModelObjects;
using Prisarix.PipingDB;
using Prisarix.PipingDB.Localization;
using Prisarix.PipingDB.Valves;
using Prisarix.Platform.Localization;
using Prisarix.WS.DbObjects;
using Prisarix.Acad.BuildingModel.ModelObjectsViews;

namespace Prisarix.Heating.Nets.Calc.Modeling;

internal class HeatingCalcFixtureModelObject : HeatingCalcModelObject<TbFixtureElementModel>, IHeatingCalcFixtureModelObject, IHeatingCalcModelObject
{
	private readonly IDbFixtureAutoSelector _fixtureAutoSelector;

	public TbFixtureElementModel Fixture => ModelObjectT;

	/// <summary>
	/// True only when both the calculation-wide input flag and the fixture's own flag are set.
	/// </summary>
	public bool AutoSelect => base.Input.AutoSelectDiameters && Fixture.AutoSelect;

	/// <summary>
	/// Stays 0 until AutoSelectDb passes its guard; it is then written to the view extension.
	/// </summary>
	public double CalculatedDiameter { get; private set; }

	public virtual DbFixture? DbFixture => Fixture.Db;

	public virtual DbPipingDeviceBase? DbObject => Fixture.DbObject;

	public HeatingCalcFixtureModelObject(TbFixtureElementModel fixture, int cpInd, IHeatingCalcNetwork network, IDbFixtureAutoSelector fixtureAutoSelector)
		: base(fixture, cpInd, network)
	{
		_fixtureAutoSelector = fixtureAutoSelector;
	}

	public override void CopyParamsToOwner()
	{
		IAcadObject acadObject = ((INetObject)base.Input).Net.OpenObject(ModelObject.Owner);
		// Writes only when the owner carries a db id that differs from the fixture's, so an
		// unchanged owner is not saved again.
		if (acadObject is IDbIdProvider dbIdProvider && Fixture.DbId != dbIdProvider.DbId)
		{
			dbIdProvider.DbId = Fixture.DbId;
			(acadObject as IObjectView)?.UpdateView(false);
			acadObject.SaveMe();
			// The main node owner also gets its view refreshed and saved so that it shows the new
			// record.
			IObjectView mainAcadNodeOwner = acadObject.MainAcadNodeOwner;
			if (mainAcadNodeOwner != null)
			{
				mainAcadNodeOwner.UpdateView(false);
				((IAcadObject)acadObject.MainAcadNodeOwner).SaveMe();
			}
		}
	}

	public override void CopyParamsToView(IAcadNet net)
	{
		// For any other view type nothing is written or saved.
		if (!(GetModelObjectView(net) is TbFixtureElementModelDwgView tbFixtureElementModelDwgView))
		{
			return;
		}
		// Without a db record the view keeps its previous diameter and tooltip, but the extension
		// below is still updated.
		if (DbFixture != null)
		{
			tbFixtureElementModelDwgView.Diameter = DbFixture.Diameter;
			((ElementModelBaseDwgView)tbFixtureElementModelDwgView).ToolTipString = string.Format("{0}: {1}", PipingDBLocalizationDictionary.Node_Diameter.GetLocalizedString(), tbFixtureElementModelDwgView.Diameter);
		}
		if (((AcadObject)tbFixtureElementModelDwgView).GetExtension<HeatingRegulationFixtureModelExtension>() is HeatingRegulationFixtureModelExtension heatingRegulationFixtureModelExtension)
		{
			heatingRegulationFixtureModelExtension.IsVisible = true;
			// Plain fixtures set false; the regulating subclass switches it to true after calling
			// this method.
			heatingRegulationFixtureModelExtension.RegulationFixture = false;
			heatingRegulationFixtureModelExtension.CalculatedDiameter = CalculatedDiameter;
			heatingRegulationFixtureModelExtension.AutoSelect = AutoSelect;
		}
		((AcadObject)tbFixtureElementModelDwgView).Save();
	}

	public void AutoSelectDb(DbPipe pipe)
	{
		if (!AutoSelect || DbFixture == null)
		{
			return;
		}
		// Set before the comparison, so with a 20 pipe and a 20 fixture the method returns with
		// CalculatedDiameter 20 and DbId unchanged.
		CalculatedDiameter = pipe.Diameter;
		if (DbFixture.Diameter.EqualsWithEpsilon(CalculatedDiameter))
		{
			return;
		}
		// A null result from the selector leaves the current DbId in place.
		DbFixture dbFixture = _fixtureAutoSelector.SelectFixture(DbFixture, pipe);
		if (dbFixture != null)
		{
			Fixture.DbId = dbFixture.DbId;
		}
	}
}
