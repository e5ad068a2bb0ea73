/*
 * Adapts a radiator device model to the heating network calculation. Flow, temperatures, heat
 * load, heat flow density and required area are derived on every read from the incoming trace
 * flows and the device model's coefficients, and nothing is cached. After a calculation,
 * CopyParamsToOwner writes the average and air temperature back to the radiator drawing object and
 * may auto-select its size. It also records IsChanged, which HeatingSelectEquipmentShower uses to
 * pick the owners to refresh. CopyParamsToView pushes the same figures, rounded, into the drawing
 * view's extension. Within this class CalculatedSize is set only by CopyParamsToOwner, so call
 * that first for the view to show the owner's size.
 */
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Objects;
using Prisarix.Common.Guard;
using Prisarix.Extensions;
using Prisarix.Heating.Nets.Calc.CalcHelpers;
using Prisarix.Heating.Nets.Calc.Extensions;
using Prisarix.Heating.Nets.Calc.IFaces;
using Prisarix.Heating.Nets.Radiators;
using System;
using System.Linq;

namespace Prisarix.Heating.Nets.Calc
{
	internal sealed class RadiatorCalcDeviceModelObject: 
		HeatingCalcModelObject<RadiatorDeviceModel>,
		IHeatingCalcDeviceModelObject,
		IHtNeedUpdateAfterCalcObject
	{
		/// <summary>
		/// Used only by CalcCoolantFlow; the constructor rejects null.
		/// </summary>
		private readonly IHeatingTraceHydralicCalculator _hydralicCalculator;
		
		public RadiatorCalcDeviceModelObject(
			RadiatorDeviceModel modelObject, 
			int cpInd, IHeatingCalcNetwork network,
			IHeatingTraceHydralicCalculator hydralicCalculator)
			: base(modelObject, cpInd, network)
		{
			Guard.ThrowIf.Argument.IsNull(hydralicCalculator, "hydralicCalculator");

			this._hydralicCalculator = hydralicCalculator;
		}

		private RadiatorDeviceModel HeatingDeviceModel
		{
			get { return this.ModelObjectT; }
		}

		public override IBuildingModelObjectView GetModelObjectView(IAcadNet net)
		{
			RadiatorDeviceModel current = this.HeatingDeviceModel;
			return current.DeviceModel.ViewCreator.ProvideView(net, current.DeviceModel);
		}

		public override void CopyParamsToView(IAcadNet net)
		{
			// Views that are not DWG views, or that lack the heating extension, are left
			// untouched; in the second case the view has been loaded but is not saved.
			var view = this.GetModelObjectView(net) as IBuildingModelObjectDwgView;
			if (view == null)
			{
				return;
			}
			view.Load();

			var extension = view.GetExtension<HeatingDeviceModelDwgViewExtension>();
			if (extension == null)
			{
				return;
			}
			view.ToolTipString = String.Empty;
			
			extension.IsVisible= true;
			extension.Number = this.Number;
			extension.RoomName = this.RoomName;
			extension.Heat = this.Heat;
			extension.Volume = this.Volume;
			extension.CoolantFlow = this.CoolantFlow;
			// Average and inlet temperature, heat load, density, area and size pass through Round
			// with the digits given; flow, heat, volume, air temperature and real heat are written
			// as computed.
			extension.AverageTemperature = AverageTemperature.Round(1);
			extension.InTemperature = InTemperature.Round(1);
			extension.AirTemperature = this.AirTemperature;
			extension.HeatLoad = this.HeatLoad.Round(1);
			extension.RealHeat = this.RealHeat;
			extension.HeatFlowDensity = this.HeatFlowDensity.Round(0);
			extension.CalculatedArea = this.CalculatedArea.Round(2);
			extension.CalculatedSize = this.CalculatedSize.Round(1);
			view.Save();
		}

		public override void CopyParamsToOwner()
		{
			var owner = this.Input.Net.OpenObject(this.ModelObject.Owner) as Radiator;
			if (owner == null)
			{
				return;
			}
			// Reset first so the flag reflects only this call; each differing field below sets it.
			this.IsChanged = false;
			// The cast truncates toward zero before comparing and storing, so an average of 72.9
			// is written as 72.
			var averTemp = (int)this.AverageTemperature;
			if (!owner.CoolantTemperature.EqualsWithEpsilon(averTemp))
			{
				owner.CoolantTemperature = averTemp;
				this.IsChanged = true;
			}
			if (!owner.AirTemperature.EqualsWithEpsilon(this.AirTemperature))
			{
				owner.AirTemperature = this.AirTemperature;
				this.IsChanged = true;
			}
			// Auto selection needs both the network input's switch and the radiator's own flag; it
			// sizes by calculated area, and the result is ORed in so a change found earlier is not
			// lost.
			if (this.Input.AutoSelectRadiators && owner.IsAutoSelectDevice)
			{
				var selectRes = owner.AutoSelectByHeatArea(this.CalculatedArea);
				this.IsChanged |= selectRes;
			}
			// The radiator is saved once, and only when something differed.
			if (this.IsChanged)
			{
				owner.Save();
			}
			// Read back even when nothing changed, and after auto selection so the size reflects
			// the chosen device.
			this.CalculatedSize = owner.HeatSize;
			this.SizeUnit = owner.SizeUnit;
		}

		public bool IsChanged { get; private set; }

		public GlobalId ObjectToUpdate
		{
			get { return this.ModelObject.Owner; }
		}

		public void Update()
		{
			this.RealNode.MainAcadNodeOwner.UpdateView(false);
		}

		public double BetaCoefficient1
		{
			get { return this.HeatingDeviceModel.BetaCoefficient1; }
		}
		public double BetaCoefficient2
		{
			get { return this.HeatingDeviceModel.BetaCoefficient2; }
		}
		public override double LocalResistanceCoefficient
		{
			get { return this.HeatingDeviceModel.LocalResistanceCoefficient; }
		}

		public int Number
		{
			get;
			set;
		}
		public double Heat
		{
			get { return this.HeatingDeviceModel.Heat; }
		}
		public double Volume
		{
			get { return this.HeatingDeviceModel.Volume; }
		}
		public double AverageTemperature
		{
			// Evaluated on every read: the temperature drop at the present coolant flow and inlet
			// temperature is passed, with the inlet temperature, to RadiatorHeatCalculator.
			get { return RadiatorHeatCalculator.CalcAverageTemperature(this.InTemperature, this.CalcTemperatureLoss(this.CoolantFlow, this.InTemperature)); }
		}
		public override double CalcTemperatureLoss(double coolantFlow, double curTemperature)
		{
			return RadiatorHeatCalculator.CalcTemperatureLoss(this.Heat,
				this.BetaCoefficient1, this.BetaCoefficient2,
				coolantFlow, curTemperature, this.AirTemperature);
		}
		public double HeatLoad
		{
			get
			{
				return RadiatorHeatCalculator.CalcHeatLoad(this.AverageTemperature, this.AirTemperature);
			}
		}
		public double RealHeat
		{
			get { return this.Heat; }
		}
		public double CoolantFlow
		{
			get
			{
				// Sums the flow of every parent vertex that is a calculation trace; other parents
				// are ignored and no parents give 0, e.g. traces carrying 0.05 and 0.03 give 0.08.
				return this.ParentsVertices.OfType<IHeatingCalcTraceModelObject>().Sum(trace => trace.CoolantFlow);
			}
		}
		private double RealCoolantFlow
		{
			// Used only for heat flow density; with a flow of 0.08 and a factor of 0.5 it is 0.04.
			get { return this.CoolantFlow * this.FlowingFactor; }
		}
		public double HeatFlowDensity
		{
			get
			{
				// HeatLoad recomputes AverageTemperature, so each read walks the whole chain from
				// the parent traces.
				return RadiatorHeatCalculator.CalcHeatFlowDensity(
					this.NominalHeatFlowDensity, 
					this.HeatLoad, 
					this.N, 
					this.RealCoolantFlow, 
					this.P);
			}
		}
		private double NominalHeatFlowDensity
		{
			get { return this.HeatingDeviceModel.NominalHeatFlowDensity; }
		}
		private double N
		{
			get { return this.HeatingDeviceModel.N; }
		}
		private double P
		{
			get { return this.HeatingDeviceModel.P; }
		}
		public double CalculatedArea
		{
			// RealHeat equals Heat, so the area comes from the model's heat and the computed
			// density.
			get { return RadiatorHeatCalculator.CalculateArea(this.HeatFlowDensity, this.RealHeat); }
		}
		/// <summary>
		/// Holds its default 0 until assigned, here only from the owner's HeatSize.
		/// </summary>
		public double CalculatedSize
		{
			get;
			set;
		}
		public string SizeUnit
		{
			get;
			set;
		}
		public double FlowingFactor
		{
			get { return this.HeatingDeviceModel.FlowingFactor; }
		}
		public string DeviceName
		{
			get { return this.HeatingDeviceModel.DeviceName; }
		}
		public string Label
		{
			get { return this.HeatingDeviceModel.Label; }
		}

		/// <summary>
		/// Unlike the properties above, it works from the caller's heat portion and passes the
		/// model's two beta coefficients to the shared hydraulic calculator.
		/// </summary>
		public double CalcCoolantFlow( double heatPortion, double feedTemperature, double returnTemperature )
		{
			// The given feed and return temperatures define the temperature difference used.
			return this._hydralicCalculator.CalcCoolantFlow(heatPortion, this.BetaCoefficient1,
				this.BetaCoefficient2, feedTemperature, returnTemperature );
		}

		public string RoomName
		{
			get { return this.HeatingDeviceModel.RoomName; }
		}
	}
}
