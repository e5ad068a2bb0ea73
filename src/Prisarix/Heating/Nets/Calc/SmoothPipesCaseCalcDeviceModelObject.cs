/*
 * Adapts a smooth pipes case device model to the heating network calculation. Temperature, heat
 * load, heat flow density, area and auto selection are delegated to an injected
 * ISmoothPipeCaseHeatCalculator rather than to static radiator formulas. Flow is the sum of the
 * incoming trace flows, and every derived value is recomputed on each read. After a calculation,
 * CopyParamsToOwner writes temperatures back to the case, may auto-select it by heat, and sets
 * IsChanged for the after-calculation updater. CopyParamsToView writes rounded figures into the
 * drawing view, and the case's primary and discharge pipes are resolved from the pipe project
 * database by stored ids.
 */
using System;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Objects;
using Prisarix.WS.DbObjects;
using Prisarix.Common.Guard;
using Prisarix.Extensions;
using Prisarix.Heating.Nets.Calc;
using Prisarix.Heating.Nets.Calc.CalcHelpers;
using Prisarix.Heating.Nets.Calc.Extensions;
using Prisarix.Heating.Nets.Calc.IFaces;
using Prisarix.Heating.Nets.Radiators;
using Prisarix.PipingDB;
using Prisarix.Heating.Nets.Devices;

namespace Prisarix.Heating.Nets.Calc
{
	internal sealed class SmoothPipesCaseCalcDeviceModelObject: 
		HeatingCalcModelObject<SmoothPipeCaseDeviceModel>,
		IHeatingCalcDeviceModelObject,
		IHtNeedUpdateAfterCalcObject
	{
		private readonly ISmoothPipeCaseHeatCalculator _calculator;
		private readonly IHeatingTraceHydralicCalculator _hydralicCalculator;

		public SmoothPipesCaseCalcDeviceModelObject(SmoothPipeCaseDeviceModel modelObject,
			int cpInd, IHeatingCalcNetwork network,IHeatingTraceHydralicCalculator hydralicCalculator,
			ISmoothPipeCaseHeatCalculator calculator)
			: base(modelObject, cpInd, network)
		{
			Guard.ThrowIf.Argument.IsNull(calculator, "calculator");
			Guard.ThrowIf.Argument.IsNull(hydralicCalculator, "hydralicCalculator");

			this._hydralicCalculator = hydralicCalculator;
			this._calculator = calculator;
		}

		private SmoothPipeCaseDeviceModel HeatingDeviceModel
		{
			get { return this.ModelObjectT; }
		}

		public override IBuildingModelObjectView GetModelObjectView(IAcadNet net)
		{
			SmoothPipeCaseDeviceModel current = this.HeatingDeviceModel;
			return current.DeviceModel.ViewCreator.ProvideView(net, current.DeviceModel);
		}

		public SmoothPipesCase SmoothPipesCase
		{
			// Null when the real network node is not a SmoothPipesCase; temperature loss and both
			// pipe lookups go through it.
			get { return this.RealNode as SmoothPipesCase; }
		}
		public override void CopyParamsToView(IAcadNet net)
		{
			// Non-DWG views and views lacking the heating extension are skipped, the latter after
			// Load but without Save.
			var view = this.GetModelObjectView(net) as IBuildingModelObjectDwgView;
			if ( view == null )
			{
				return;
			}
			view.Load();

			var extension = view.GetExtension<HeatingDeviceModelDwgViewExtension>();
			if ( extension == null )
			{
				return;
			}
			view.ToolTipString = String.Empty;

			extension.IsVisible = true;
			extension.Number = this.Number;
			extension.RoomName = this.RoomName;
			extension.Heat = this.Heat;
			extension.Volume = this.Volume;
			extension.CoolantFlow = this.CoolantFlow;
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
			var owner = this.Input.Net.OpenObject(this.ModelObject.Owner) as SmoothPipesCase;
			if (owner == null)
			{
				return;
			}
			// Reset on each call; any differing field or a successful selection sets it, and only
			// then is the case saved, once.
			this.IsChanged = false;
			// Truncated toward zero, so 64.7 is stored as 64.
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
			// Selection needs both the input's switch and the case's own flag; unlike radiators it
			// selects by real heat with the average and air temperatures, and the result is ORed
			// in so earlier changes stay recorded.
			if (this.Input.AutoSelectRadiators && owner.IsAutoSelectDevice)
			{
				var selectRes = this._calculator.AutoSelectByHeat( this.RealHeat, this.AverageTemperature, this.AirTemperature , owner );
				this.IsChanged |= selectRes;
			}
			if (this.IsChanged)
			{
				owner.Save();
			}
			// Read back unconditionally and after any selection, so a later CopyParamsToView shows
			// the case's current size.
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
			// The temperature drop at the present flow and inlet temperature goes to the
			// calculator together with the inlet temperature.
			get { return this._calculator.CalcAverageTemperature(this.InTemperature, this.CalcTemperatureLoss(this.CoolantFlow, this.InTemperature)); }
		}
		public override double CalcTemperatureLoss( double coolantFlow, double curTemperature )
		{
			return this._calculator.CalcTemperatureLoss( this.SmoothPipesCase, coolantFlow, curTemperature, this.AirTemperature);
		}
		public double HeatLoad
		{
			get
			{
				return this._calculator.CalcHeatLoad(this.AverageTemperature, this.AirTemperature);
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
				// Parents that are not calculation traces are ignored; with none the flow is 0,
				// e.g. 0.02 plus 0.04 gives 0.06.
				return this.ParentsVertices.OfType<IHeatingCalcTraceModelObject>().Sum(trace => trace.CoolantFlow);
			}
		}
		public double HeatFlowDensity
		{
			// The calculator receives this object itself rather than individual values.
			get { return this._calculator.CalcHeatFlowDensity( this ); }
		}
		public double CalculatedArea
		{
			// Uses the computed density and RealHeat, which equals Heat.
			get { return this._calculator.CalculateArea( this.HeatFlowDensity, this.RealHeat ); }
		}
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
		public string DeviceName
		{
			get { return this.HeatingDeviceModel.DeviceName; }
		}
		public string Label
		{
			get { return this.HeatingDeviceModel.Label; }
		}

		#region Implementation of IHeatingCalcDeviceModelObject

		/// <summary>
		/// Unlike the radiator version, only the heat portion and the temperatures reach the
		/// hydraulic calculator; no device coefficients are passed.
		/// </summary>
		public double CalcCoolantFlow( double heatPortion, double feedTemperature, double returnTemperature )
		{
			// The given feed and return temperatures define the temperature difference used.
			return this._hydralicCalculator.CalcCoolantFlow(heatPortion, 
				feedTemperature, returnTemperature );
		}

		#endregion

		public string RoomName
		{
			get { return this.HeatingDeviceModel.RoomName; }
		}

		public DbPipe PrimaryPipe
		{
			// Looked up on every read from the pipe project database by the case's stored primary
			// pipe id.
			get { return PipeProjectDatabase.DbPipe.GetPipe(this.SmoothPipesCase.PrimaryPipeId); }
		}
		public DbPipe SecondPipe
		{
			// Uses the case's discharge pipe id in the same lookup.
			get { return PipeProjectDatabase.DbPipe.GetPipe(this.SmoothPipesCase.DischargePipeId); }
		}
	}
}
