/*
 * Drives a group of zones calculated together in PM mode: SetData takes a valid, non-empty list,
 * builds combined and per-zone settings plus a combined result from it, and saves at once. The
 * four commands work only while such a list is held. Recalculation prepares each zone's
 * rectangles, passes every zone to the progress calculation, then saves and raises DataChanged.
 * The draw commands clear and redraw dot fields or isolines zone by zone. SaveData writes back
 * only zones whose PM calculation is complete, so it can follow any change.
 */
using System;
using System.Windows.Input;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.CAE.DotFields;
using Prisarix.Collections.WriteProtected;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Electrica.Calc.LightCalcPM.Isolines;
using Prisarix.Platform.UI.Commands;
using Prisarix.Utils;
using System.Linq;

namespace Prisarix.Electrica.Calc.LightCalcPM;

/// <summary>
/// A collection of zones calculated in PM mode together
/// </summary>
[PublicAPI]
public sealed class LpmMultiResultsViewModel
{
    private readonly IDrawGridFieldService _drawGridFieldService;

    private readonly IIsolineComplexCreator _isolineComplexCreator;
    private readonly IFilledIsolinesComplexCreator _filledIsolinesComplexCreator;
    private readonly ILpmProgressCalculation _progressCalculation;
    /// <summary>
    /// Starts empty, so the command guards below fail and nothing runs before SetData succeeds.
    /// </summary>
    private ConstantList<LpmInputData> _zones = ConstantList<LpmInputData>.Empty;

    /// <summary>
    /// Creates instance
    /// </summary>
    public LpmMultiResultsViewModel()
    {
        // Services are resolved from the platform container rather than injected, which lets the
        // class keep a parameterless constructor.
        _isolineComplexCreator = CwPlatform.ResolveNotNull<IIsolineComplexCreator>();
        _filledIsolinesComplexCreator = CwPlatform.ResolveNotNull<IFilledIsolinesComplexCreator>();
        _drawGridFieldService = CwPlatform.ResolveNotNull<IDrawGridFieldService>();
        _progressCalculation = CwPlatform.ResolveNotNull<ILpmProgressCalculation>();

        // All four commands share one CanExecute test, a valid and non-empty zone list.
        RecalculateCommand = new RelayCommand(_ => Recalculate(), _ => _zones is { IsValid: true, Count: > 0 });
        DrawDotFieldCommand = new RelayCommand(_ => DrawDotField(), _ => _zones is { IsValid: true, Count: > 0 });
        DrawIsolinesCommand = new RelayCommand(_ => DrawIsolines(), _ => _zones is { IsValid: true, Count: > 0 });
        DrawFilledIsolinesCommand =
            new RelayCommand(_ => DrawFilledIsolines(), _ => _zones is { IsValid: true, Count: > 0 });
    }

    /// <summary>
    /// Occurs when data has been changed
    /// </summary>
    public event EventHandler? DataChanged;

    /// <summary>
    /// Multi-zone multi-settings
    /// </summary>
    public MultiLpmSettings? MultiSettings { get; private set; }

    /// <summary>
    /// Per-zone settings
    /// </summary>
    public object?[]? PerZoneSettings { get; private set; }
    
    /// <summary>
    /// Multi-zone result
    /// </summary>
    public MultiLpmResults? MultiResults { [UsedImplicitly] get; private set; }

    /// <summary>
    /// Recalc all zones
    /// </summary>
    public ICommand RecalculateCommand { get; }
    /// <summary>
    /// Redraw dot field on all zones
    /// </summary>
    public ICommand DrawDotFieldCommand { get; }
    /// <summary>
    /// Redraw isolines on all zones
    /// </summary>
    public ICommand DrawIsolinesCommand { get; }
    /// <summary>
    /// Redraw iso-fills on all zones
    /// </summary>
    public ICommand DrawFilledIsolinesCommand { get; }

    /// <summary>
    /// Select zones
    /// </summary>
    public void SetData(ConstantList<LpmInputData> zones)
    {
        // A default list reports IsValid false and is rejected before Count is read.
        Guard.ThrowIf.Argument.IsStructNotInitialized(zones.IsValid);

        if (zones.Count == 0) throw new ArgumentException("at least one item required", nameof(zones));

        _zones = zones;

        // The same settings objects are gathered twice, as a constant list for combined editing
        // and as an object array for per-zone editing; both keep zone order.
        MultiSettings = new MultiLpmSettings(zones.Select(static zone => zone.Settings).ToConstantList());

        PerZoneSettings = zones.Select<object>(static zone => zone.Settings).ToArray();

        MultiResults = new MultiLpmResults(zones);

        // Results of zones already calculated are written back immediately.
        SaveData();
    }

    /// <summary>
    /// Save results to zones
    /// </summary>
    public void SaveData()
    {
        foreach (var lpmInputData in _zones)
        {
            // A zone without a finished PM calculation has no results to write, so it is skipped.
            if (!lpmInputData.LpmArea.LpmCalcData.PmCalcComplete) continue;

            // Results go into the zone data first, then the area is saved; the cast on the next
            // line throws InvalidCastException if Area is not an AcadObject.
            lpmInputData.SaveResults();
            ((AcadObject)lpmInputData.Area).Save();
        }
    }

    /// <summary>
    /// Select the lighting mode (work / emergency) for all zones
    /// </summary>
    public void SetEmergency(bool emergency)
    {
        // The mode flag is set on every zone first; SaveData then persists only completed zones.
        foreach (var lpmInputData in _zones) lpmInputData.Emergency = emergency;

        SaveData();
    }

    private void Recalculate()
    {
        // Each zone's rectangles are computed on this thread before the calculation runs.
        var jobs = new LpmInputData[_zones.Count];
        var index = 0;
        foreach (var zone in _zones)
        {
            zone.CalculateRects();
            jobs[index++] = zone;
        }

        // Saving and notifying happen only after Run returns.
        _progressCalculation.Run(jobs);
        SaveData();

        DataChanged?.Invoke(this, EventArgs.Empty);
    }

    private void DrawDotField()
    {
        foreach (var inputData in _zones)
        {
            // Old dot fields are removed first, so a redraw does not stack a second field in the
            // area.
            _drawGridFieldService.RemoveDotFieldsFromArea<ElDotField>(inputData.Area);
            _drawGridFieldService.DrawGrid<ElDotField>(inputData);
        }
    }

    private void DrawIsolines()
    {
        foreach (var inputData in _zones)
        {
            // Isolines are rebuilt from the current active results, so recalculated values or
            // legend changes show up.
            inputData.ActiveData.CalculateIsolines();

            _isolineComplexCreator.RemoveIsolinesFromArea(inputData);
            _isolineComplexCreator.CreateIsolines(inputData, inputData.ActiveData.Isolines.ToContours(inputData));
        }
    }

    private void DrawFilledIsolines()
    {
        foreach (var inputData in _zones)
        {
            inputData.ActiveData.CalculateIsolines();

            _isolineComplexCreator.RemoveIsolinesFromArea(inputData);
            var contours = inputData.ActiveData.Isolines.ToContours(inputData);

            // Contours are converted once and shared, with fills created before the isoline
            // outlines.
            _filledIsolinesComplexCreator.CreateIsolineFills(inputData, contours);
            _isolineComplexCreator.CreateIsolines(inputData, contours);
        }
    }
}
