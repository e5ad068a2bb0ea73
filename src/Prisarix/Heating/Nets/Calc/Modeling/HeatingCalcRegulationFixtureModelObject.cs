/*
 * Extends the fixture node with the Kv and pressure-loss figures of a regulating fixture. Coolant
 * flow comes from the first trace object among the parent vertices, and the injected calculator
 * turns flow and Kv into a pressure loss, or flow and a target pressure into a Kv. The real Kv is
 * set lazily on first read and always clamped to the db record's Kv range. The copy methods add
 * real loss and Kv to the owner, and all Kv, loss and range values to the view extension, after
 * the base fixture data.
 */
using System;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Extensions;
using Prisarix.Heating.Nets.Calc.IFaces;
using Prisarix.Piping;
using Prisarix.Piping.BuildingModel;
using Prisarix.Piping.Common.BuildingModel;
using Prisarix.Piping.Common.Calc;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Piping.Common.Module.BuildingModel.ModelObjects;
using Prisarix.PipingDB;
using Prisarix.PipingDB.Valves;
using Prisarix.WS.DbObjects;

namespace Prisarix.Heating.Nets.Calc.Modeling;

internal sealed class HeatingCalcRegulationFixtureModelObject : HeatingCalcFixtureModelObject, IHeatingCalcRegulationFixtureModelObject, IHeatingCalcFixtureModelObject, IHeatingCalcModelObject
{
	/// <summary>
	/// Infinity marks "not yet set"; the RealKv getter starts initialization on the first read that
	/// finds a db record.
	/// </summary>
	private double _realKv = double.PositiveInfinity;

	private readonly IFixturePressureLossAndKvCalculator _pressureLossAndKvCalculator;

	/// <summary>
	/// The fixture adds no local resistance coefficient; its loss is given through Kv in the
	/// pressure-loss properties instead.
	/// </summary>
	public override double LocalResistanceCoefficient => 0.0;

	public double RealPressureLoss => _pressureLossAndKvCalculator.CalculatePressureLoss(CoolantFlow, RealKv);

	public double CalculatedPressureLoss => _pressureLossAndKvCalculator.CalculatePressureLoss(CoolantFlow, CalculatedKv);

	public double RealKv
	{
		get
		{
			DbFixture dbFixture = base.DbFixture;
			if (dbFixture == null)
			{
				// Without a db record the stored value is returned unclamped, which is infinity
				// unless the setter stored something.
				return _realKv;
			}
			if (double.IsInfinity(_realKv))
			{
				InitializeKvForMinPreassure();
			}
			// Clamp example: MinKv 0.5, MaxKv 4, stored 6 gives Min(4, 6) = 4, then Max(4, 0.5) =
			// 4.
			return Math.Max(Math.Min(dbFixture.MaxKv, _realKv), dbFixture.MinKv);
		}
		set
		{
			// With a db record, a value InInterval rejects is dropped and the previous value is
			// kept.
			if (base.DbFixture == null || value.InInterval(base.DbFixture.MinKv, base.DbFixture.MaxKv))
			{
				_realKv = value;
			}
		}
	}

	public double CalculatedKv { get; set; }

	public bool CorrectRealPreassureLoss
	{
		get
		{
			if (base.DbFixture == null)
			{
				return true;
			}
			// An inverted db range, with min above max, never counts as correct.
			return base.DbFixture.MinPreassure <= base.DbFixture.MaxPreassure && RealPressureLoss.InInterval(base.DbFixture.MinPreassure, base.DbFixture.MaxPreassure);
		}
	}

	public string PressureRegulationComment => Fixture.PressureRegulationComment;

	public double CoolantFlow
	{
		get
		{
			// With no trace among the parents the flow is 0.
			IHeatingCalcTraceModelObject heatingCalcTraceModelObject = base.ParentsVertices.OfType<IHeatingCalcTraceModelObject>().FirstOrDefault();
			if (heatingCalcTraceModelObject == null)
			{
				return 0.0;
			}
			return heatingCalcTraceModelObject.CoolantFlow;
		}
	}

	public HeatingCalcRegulationFixtureModelObject(TbFixtureElementModel fixture, int cpInd, IHeatingCalcNetwork network, IDbFixtureAutoSelector fixtureAutoSelector, IFixturePressureLossAndKvCalculator pressureLossAndKvCalculator)
		: base(fixture, cpInd, network, fixtureAutoSelector)
	{
		_pressureLossAndKvCalculator = pressureLossAndKvCalculator;
	}

	private void InitializeKvForMinPreassure()
	{
		if (base.DbFixture != null)
		{
			// If the loss at MaxKv already reaches MinPreassure, MaxKv is used; otherwise the
			// calculator supplies the Kv for MinPreassure at the current flow. If the setter
			// rejects that Kv, _realKv stays infinite and the getter returns MaxKv through the
			// clamp.
			double pressureLossAtMaxKv = _pressureLossAndKvCalculator.CalculatePressureLoss(CoolantFlow, base.DbFixture.MaxKv);
			RealKv = ((pressureLossAtMaxKv >= base.DbFixture.MinPreassure) ? base.DbFixture.MaxKv : _pressureLossAndKvCalculator.CalculateKv(CoolantFlow, base.DbFixture.MinPreassure));
		}
	}

	public override void CopyParamsToOwner()
	{
		// The base call first writes the DbId; the owner is then reopened for the regulation
		// values.
		base.CopyParamsToOwner();
		IAcadObject acadObject = ((INetObject)base.Input).Net.OpenObject(ModelObject.Owner);
		if (acadObject is IPressureRegulationFixture pressureRegulationFixture)
		{
			pressureRegulationFixture.PressureLoss = RealPressureLoss;
			// Reading RealKv here can run the lazy initialization.
			pressureRegulationFixture.Kv = RealKv;
			acadObject.SaveMe();
		}
	}

	public override void CopyParamsToView(IAcadNet net)
	{
		// Checking here returns before the base call, so nothing is written or saved for a view of
		// another type.
		if (!(GetModelObjectView(net) is TbFixtureElementModelDwgView view))
		{
			return;
		}
		base.CopyParamsToView(net);
		if (((AcadObject)view).GetExtension<HeatingRegulationFixtureModelExtension>() is HeatingRegulationFixtureModelExtension heatingRegulationFixtureModelExtension)
		{
			// Overrides the false that base.CopyParamsToView has just set.
			heatingRegulationFixtureModelExtension.RegulationFixture = true;
			heatingRegulationFixtureModelExtension.CalculatedKv = CalculatedKv;
			heatingRegulationFixtureModelExtension.RealKv = RealKv;
			heatingRegulationFixtureModelExtension.CalculatedPressureLoss = CalculatedPressureLoss;
			heatingRegulationFixtureModelExtension.RealPressureLoss = RealPressureLoss;
			heatingRegulationFixtureModelExtension.HasDbPressureRegulation = base.DbFixture != null;
			// Without a db record the extension keeps its previous limits and
			// HasDbPressureRegulation is false.
			if (base.DbFixture != null)
			{
				heatingRegulationFixtureModelExtension.MinKv = base.DbFixture.MinKv;
				heatingRegulationFixtureModelExtension.MaxKv = base.DbFixture.MaxKv;
				heatingRegulationFixtureModelExtension.MinPreassure = base.DbFixture.MinPreassure;
				heatingRegulationFixtureModelExtension.MaxPreassure = base.DbFixture.MaxPreassure;
			}
		}
		((AcadObject)view).Save();
	}
}
