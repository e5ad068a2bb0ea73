/*
 * Holds the point-method result of one area for a read-only property grid and writes its summary
 * back to the area's calc data. CopyToLpmCalcData fills either the emergency or the work fields,
 * chosen by the mode fixed at construction. Displayed values round the inherited EMax, EMin and
 * EAverage, and the ratio properties return zero when the divisor is near zero. CalculateIsolines
 * clears the isolines, then rebuilds them from the result grid only if some point is not an
 * obstacle, with levels taken from the active legend scheme.
 */
using System;
using JetBrains.Annotations;
using Prisarix.CAE.DotFields;
using Prisarix.CAE.Isolines;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Electrica.Calc.LightCalcPM.Isolines;
using Prisarix.Extensions;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.LumRoomData;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;
using Prisarix.Utils;

namespace Prisarix.Electrica.Calc.LightCalcPM;

/// <summary>
/// Template for showing the results of PM-estimation
/// </summary>
[PublicAPI]
public sealed class LpmResultData : DotFieldResultData
{
    private readonly ILpmAreaCore _area;
    private readonly LpmSettings _settings;
    private readonly ILegendColorService _legendColorService;
    /// <summary>
    /// Fixed at construction and decides which field set CopyToLpmCalcData writes, so another mode
    /// needs a new instance.
    /// </summary>
    private readonly bool _emergency;

    /// <summary>
    /// Area isolines
    /// </summary>
    public LpmAreaIsolines Isolines { get; private set; } = LpmAreaIsolines.Empty;

    /// <summary>
    /// Area, settings and legend service must be non-null; the base is built from the same
    /// settings.
    /// </summary>
    public LpmResultData(ILpmAreaCore area,
        LpmSettings settings,
        ILegendColorService legendColorService,
        bool emergency) :
        base(settings)
    {
        Guard.ThrowIf.Argument.IsNull(settings);
        Guard.ThrowIf.Argument.IsNull(area);
        Guard.ThrowIf.Argument.IsNull(legendColorService);

        _area = area;
        _settings = settings;
        _legendColorService = legendColorService;
        _emergency = emergency;
    }

    /// <summary>
    /// Writes calculated data
    /// </summary>
    public void CopyToLpmCalcData()
    {
        // Example: with emergency true, EMax lands in LpmEMaxEmergency and the work values stay as
        // they were, so results for both modes can be kept side by side.
        if (_emergency)
        {
            LpmCalcData.LpmEMaxEmergency = EMax;
            LpmCalcData.LpmEMinEmergency = EMin;
            LpmCalcData.LpmEAverageEmergency = EAverage;
            LpmCalcData.LpmLightingsCountEmergency = LightningsCount;
            LpmCalcData.EmergencyLightings = LightingNames;
        }
        else
        {
            LpmCalcData.LpmEMax = EMax;
            LpmCalcData.LpmEMin = EMin;
            LpmCalcData.LpmEAverage = EAverage;
            LpmCalcData.LpmLightingsCount = LightningsCount;
            LpmCalcData.Lightnings = LightingNames;
        }
    }

    /// <summary>
    /// Read through the area on every access, so writes go to whatever calc data the area currently
    /// exposes.
    /// </summary>
    private ILpmCalcData LpmCalcData => _area.LpmCalcData;
    
    #region Properties

    /// <summary>
    /// Required area illuminance
    /// </summary>
    [PropertyOrder(435)]
    [Property(Text = ElsLocalizationDictionary.NeededLuxPM,
        ReadOnly = true,
        Category = WireCommonLocalizationDictionary.Results)]
    public double ReqLuxPm => Math.Round(LpmCalcData.ReqLuxPm);

    /// <summary>
    /// Maximum area illuminance
    /// </summary>
    [PropertyOrder(440)]
    [Property(Text = WireCommonLocalizationDictionary.EMax,
        ReadOnly = true,
        Category = WireCommonLocalizationDictionary.Results)]
    public double EMaxProp => Math.Round(EMax, 2);

    /// <summary>
    /// Minimum area illuminance
    /// </summary>
    [PropertyOrder(450)]
    [Property(Text = WireCommonLocalizationDictionary.EMin,
        ReadOnly = true,
        Category = WireCommonLocalizationDictionary.Results)]
    public double EMinProp => Math.Round(EMin, 2);

    /// <summary>
    /// Average illuminance of the area
    /// </summary>
    [PropertyOrder(460)]
    [Property(Text = WireCommonLocalizationDictionary.EAvg,
        ReadOnly = true,
        Category = WireCommonLocalizationDictionary.Results)]
    public double EAverageProp => Math.Round(EAverage, 2);

    /// <summary>
    /// Eavg/Emin ratio
    /// </summary>
    [PropertyOrder(470)]
    [Property(Text = WireCommonLocalizationDictionary.EavgToEminRatio,
        ReadOnly = true,
        Category = WireCommonLocalizationDictionary.Results)]
    public double EavgToEminProp => Ratio(EAverage, EMin);

    /// <summary>
    /// Emin/Eavg ratio
    /// </summary>
    [PropertyOrder(480)]
    [Property(Text = WireCommonLocalizationDictionary.EminToEavgRatio,
        ReadOnly = true,
        Category = WireCommonLocalizationDictionary.Results)]
    public double EminToEavgProp => Ratio(EMin, EAverage);

    /// <summary>
    /// Emin/Emax ratio
    /// </summary>
    [PropertyOrder(490)]
    [Property(Text = WireCommonLocalizationDictionary.EminToEmaxRatio,
        ReadOnly = true,
        Category = WireCommonLocalizationDictionary.Results)]
    public double EminToEmaxProp => Ratio(EMin, EMax);

    private static double Ratio(double value, double baseValue)
    {
        // A divisor within 1e-05 of zero yields 0 instead of infinity or NaN. Example: EAverage
        // 150 and EMin 100 give 1.5, and EMin 0 gives 0.
        return DoubleExtensions.EqualsWithEpsilon(baseValue, 0d, 1e-05)
            ? 0d
            : Math.Round(value / baseValue, 2);
    }

    /// <summary>
    /// Number of lighting devices
    /// </summary>
    [Property(Text = WireCommonLocalizationDictionary.LightingsCount,
        ReadOnly = true,
        Category = WireCommonLocalizationDictionary.Results)]
    public int LightningsCount { get; set; }

    /// <summary>
    /// Hidden from the grid but copied into the calc data's lighting names.
    /// </summary>
    [Property(Visible = false)] public string LightingNames { get; set; } = string.Empty;

    #endregion

    public void CalculateIsolines()
    {
        // Cleared first so an area with no calculable points ends with empty isolines, not stale
        // ones.
        Isolines = LpmAreaIsolines.Empty;

        if (!HasCalculatedPoints())
            return;

        // the calculated points lie on a grid with the settings' steps
        var field = MarchingSquaresField.FromAmplitudePoints(ResultPoints, _settings.StepX, _settings.StepY);
        // Isoline levels and colours follow the items of the legend's active scheme.
        Isolines = IsolineBuilder.Build(field, _legendColorService.ActiveScheme.Items);
    }

    private bool HasCalculatedPoints()
    {
        var resultPoints = ResultPoints;
        for (var index = 0; index < resultPoints.Count; index++)
        {
            // A single non-obstacle point is enough; a grid made only of obstacles produces no
            // isolines.
            if (!resultPoints[index].IsObstacle)
                return true;
        }

        return false;
    }
}
