/*
 * Wraps one heating pipe segment for calculation. It accumulates heat and coolant flow from
 * devices, derives friction, velocity and pressure losses through the hydraulic calculator, picks
 * a pipe diameter that keeps velocity in range, and writes results back to the drawing. Heat,
 * CoolantFlow and CoefficientsOfLocalResistanceSum are stored values. The outputs are recomputed
 * on every read from the current pipe and flow, so flow must be accumulated before diameter
 * selection or before losses are read. CopyParamsToView pushes the calculated values to a display
 * extension, and CopyParamsToOwner writes the chosen pipe and insulation ids onto the owning
 * drawing object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.Heating.Nets.Calc.CalcHelpers;
using Prisarix.Heating.Nets.Calc.IFaces;
using Prisarix.Kit.Reflection;
using Prisarix.Piping.Common.BuildingModel;
using Prisarix.Piping.Common.Calc;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Piping.Common.Module;
using Prisarix.Piping.Common.Pipes;
using Prisarix.PipingDB;
using Prisarix.WS.DbObjects;

namespace Prisarix.Heating.Nets.Calc;

internal sealed class HeatingCalcTraceModelObject : HeatingCalcModelObject<TubeModel>, IHeatingCalcTraceModelObject
{
    private readonly IHeatingTraceHydralicCalculator _hydralicCalculator;
    private readonly IHeatLossCalculator _heatLossCalculator;
    private readonly IHtSettingService _htSettingService;

    public HeatingCalcTraceModelObject(TubeModel traceSegment,
        int cpInd,
        IHeatingCalcNetwork network,
        IHeatingTraceHydralicCalculator hydralicCalculator,
        IHeatLossCalculator heatLossCalculator,
        IHtSettingService htSettingService)
        : base(traceSegment, cpInd, network)
    {
        Guard.ThrowIf.Argument.IsNull(htSettingService, nameof(htSettingService));
        Guard.ThrowIf.Argument.IsNull(heatLossCalculator, nameof(heatLossCalculator));
        Guard.ThrowIf.Argument.IsNull(hydralicCalculator, nameof(hydralicCalculator));
        _hydralicCalculator = hydralicCalculator;
        _heatLossCalculator = heatLossCalculator;
        _htSettingService = htSettingService;
    }

    public TubeModel TraceSegment => ModelObjectT;
    public string StandPipeName => TraceSegment.StandPipeName;

    /// <summary>
    /// A segment with no system assigned is treated as part of a feed system.
    /// </summary>
    public bool FeadSystem => TraceSegment.System == null || TraceSegment.System.FeadSystem;

    public override double LocalResistanceCoefficient => 0;

    public override double CalcTemperatureLoss(double coolantFlow, double curTemperature)
    {
        // Insulated segments count as losing no temperature. Otherwise the loss calculator gets
        // the diameter, current temperature, air temperature, length and flow.
        if (TraceSegment.HasInsulation)
        {
            return 0;
        }

        return _heatLossCalculator.CalcDeltaT(Diameter, curTemperature, AirTemperature, Length, coolantFlow);
    }

    /// <summary>
    /// Sums RealPressureLoss of the regulation fixtures among the child vertices, scaled by 1000 to
    /// match the pascal values it is added to in PressureLossToLocalResistance.
    /// </summary>
    private double RegulationPreassure => ChildrenVertices.OfType<IHeatingCalcRegulationFixtureModelObject>().Sum(regulationFixture => regulationFixture.RealPressureLoss * 1000);

    public override void CopyParamsToView(IAcadNet net)
    {
        // If the view is not a dwg view or has no connector extension, nothing is written.
        IBuildingModelObjectDwgView obj = GetModelObjectView(net) as IBuildingModelObjectDwgView;
        var ext = obj?.GetExtension<HeatingConnectorModelExtension>();
        if (ext != null)
        {
            obj.ToolTipString = string.Empty;
            ext.IsVisible = true;
            ext.Section = Section;
            ext.Heat = Heat;
            ext.InTemperature = InTemperature;
            ext.CoolantFlow = CoolantFlow;
            ext.Diameter = Diameter;
            ext.Length = Length;
            ext.ResistivityOfFriction = ResistivityOfFriction;
            ext.CoolantVelocity = CoolantVelocity;
            ext.CoefficientsOfLocalResistanceSum = CoefficientsOfLocalResistanceSum;
            ext.PressureLossToFriction = PressureLossToFriction;
            ext.PressureLossToLocalResistance = PressureLossToLocalResistance;
            ext.PressureLossSum = PressureLossSum;
            obj.Save();
        }
    }

    public override void CopyParamsToOwner()
    {
        IAcadObject acadObject = Input.Net.OpenObject(ModelObject.Owner);
        bool isUpdate = false;
        // Each id is written only when it differs, and isUpdate records whether anything changed.
        if (acadObject is IDbIdProvider tube && tube.DbId != TraceSegment.PipeDbId)
        {
            tube.DbId = TraceSegment.PipeDbId;
            isUpdate = true;
        }

        if (TraceSegment.HasInsulation)
        {
            // The insulation id is synced only for insulated segments.
            if (acadObject is ITbTraceThread traceThread && traceThread.InsulationId != TraceSegment.InsulationDbId)
            {
                traceThread.InsulationId = TraceSegment.InsulationDbId;
                isUpdate = true;
            }
        }

        // The object and its main node owner are saved only when an id actually changed.
        if (isUpdate)
        {
            acadObject.SaveMe();
            (acadObject.MainAcadNodeOwner as AcadNode)?.Save();
        }
    }

    #region HeatingTraceCalcInputs


    /// <summary>
    /// Grows through AddDeviceHeatPortion, and nothing here resets it.
    /// </summary>
    public double Heat { get; set; }
    
    public double Length => TraceSegment.LengthInMeters; //м
    
    /// <summary>
    /// Both the network-wide switch and the segment's own flag must be on.
    /// </summary>
    public bool AutoSelect => Input.AutoSelectDiameters && TraceSegment.AutoSelect;
    
    public double Diameter => PipeProjectDatabase.DbPipe.GetNoteDiameter(TraceSegment.PipeDbId); //м
    
    public double CoolantFlow { get; set; } //кг/ч



    #endregion

    #region HeatingTraceCalcOutputs

    /// <summary>
    /// Recomputed on each read at the feed temperature for the current pipe and flow.
    /// </summary>
    public double ResistivityOfFriction => _hydralicCalculator.CalcResistivityOfFriction(CoolantFlow, Pipe, Input.FeedTemperature); //Па/м

    public double CoolantVelocity => _hydralicCalculator.CalcCoolantVelocity(CoolantFlow, Pipe, Input.FeedTemperature); //м/с

    /// <summary>
    /// Sets the segment's pipe to the first candidate pipe at or above the configured minimum
    /// diameter. That candidate is the recommended diameter if it qualifies, otherwise the smallest
    /// qualifying one. If nothing qualifies, the current pipe is kept. Insulation is re-matched
    /// only when a new pipe was found.
    /// </summary>
    public void SetMinDiameterByAllowVelocity(double minVelocity, double maxVelocity)
    {
        if (AutoSelect)
        {
            DbPipe minPipe = FindSuitableSortedPipes(minVelocity, maxVelocity,
                _htSettingService.Settings.MinDiameter).FirstOrDefault();
            if (minPipe != null)
            {
                TraceSegment.PipeDbId = minPipe.DbId;
            }

            if (TraceSegment.HasInsulation && minPipe != null)
            {
                var insul = FindSuitableInsulationForPipe(minPipe);
                if (insul != null)
                {
                    TraceSegment.InsulationDbId = insul.DbId;
                }
            }
        }

        // Connected fixtures are adjusted to whatever pipe is now set, even when auto-selection is
        // off.
        ChangeConnectedFixtureDiameter(PipeProjectDatabase.DbPipe.GetPipe(TraceSegment.PipeDbId));
    }



    public bool IsSelected => CoolantVelocity.InInterval(HydralicCalcConstants.MinVelocity,
        _htSettingService.Settings.MaxWaterVelocity);

    public void AddDeviceHeatPortion(IHeatingCalcDeviceModelObject htDeviceInfo, double heatPortion)
    {
        Guard.ThrowIf.Argument.IsNull(htDeviceInfo, nameof(htDeviceInfo));
        Heat += heatPortion;
        // Adds the flow the device needs to deliver this heat portion between feed and return
        // temperatures. Repeated calls accumulate both heat and flow.
        CoolantFlow += htDeviceInfo.CalcCoolantFlow(heatPortion, Input.FeedTemperature, Output.ReturnTemperature);
    }

    private void ChangeConnectedFixtureDiameter(DbPipe pipe)
    {
        if (pipe == null)
        {
            return;
        }

        // Each fixture among the child vertices picks its own database item to match the pipe.
        foreach (IHeatingCalcFixtureModelObject fixt in ChildrenVertices.OfType<IHeatingCalcFixtureModelObject>())
        {
            fixt.AutoSelectDb(pipe);
        }
    }

    private IEnumerable<DbPipe> FindSuitableSortedPipes(double minVelocity, double maxVelocity, double minDiameter = 0)
    {
        // Without a current pipe or its pressure-loss data, no candidates are offered.
        if (Pipe == null || Pipe.PipePreassureLoss == null)
        {
            return new List<DbPipe>();
        }
        
        // Candidates are kept only if their velocity at the current flow lies within
        // minVelocity..maxVelocity inclusive.
        var compatiblePipes = PipeProjectDatabase.DbPipe.GetAllSortedPipes(Pipe, minDiameter).
            Where(curPipe =>
            {
                var t = _hydralicCalculator.CalcCoolantVelocity(CoolantFlow, curPipe, Input.FeedTemperature);
                return minVelocity <= t && t <= maxVelocity;
            }).ToList();

        compatiblePipes.Sort((pipe1, pipe2) => pipe1.Diameter.CompareTo(pipe2.Diameter));
        // If a candidate matches the recommended diameter within epsilon, only that candidate is
        // returned. For example, with candidates of 15, 20 and 25 mm and a recommended 20 mm, the
        // caller gets 20 instead of 15.
        DbPipe recomPipe = compatiblePipes.FirstOrDefault(pipe => pipe.Diameter.EqualsWithEpsilon(_htSettingService.Settings.RecommendDiameter));
        return recomPipe == null ? compatiblePipes : new List<DbPipe> { recomPipe };
    }

    private Insulation FindSuitableInsulationForPipe(DbPipe minPipe)
    {
        // The lookup is keyed by the segment's current insulation id and the newly chosen pipe.
        return PipeProjectDatabase.DbPipe.GetInsulationForPipe(TraceSegment.InsulationDbId, minPipe);
    }

    public IDbPipe Pipe => PipeProjectDatabase.DbPipe.GetPipe(TraceSegment.PipeDbId);

    public double CoefficientsOfLocalResistanceSum { get; set; }

    /// <summary>
    /// Without a pipe the local-resistance part is 0, but regulation fixture losses are still
    /// added.
    /// </summary>
    public double PressureLossToLocalResistance =>
        (Pipe == null ? 0 : _hydralicCalculator.CalcPressureLossToLocalResistance(CoolantVelocity, CoefficientsOfLocalResistanceSum)) + RegulationPreassure; //Па

    /// <summary>
    /// For example, 100 Pa/m over 12 m gives 1200 Pa.
    /// </summary>
    public double PressureLossToFriction => ResistivityOfFriction * Length; //Па

    public double PressureLossSum => PressureLossToFriction + PressureLossToLocalResistance;

    #endregion
}
