/*
 * Represents one circulating ring as an ordered list of calculation objects. It totals length and
 * pressure losses over the ring's trace segments and numbers those traces into sections.
 * RecalcRingParams recalculates local resistance across the ring's objects, then resets and
 * re-sums the per-trace values. CreateSegments runs that first, assigns section numbers, and
 * regroups the traces into HeatingCalcSegment objects. Section numbers are stored on the trace
 * objects themselves, so numbering done by one ring is seen by the rings processed after it.
 * PreassureDiff and RegulationPreassureDiff are only stored here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Extensions;
using Prisarix.Heating.Nets.Calc.CalcHelpers;
using Prisarix.Heating.Nets.Calc.IFaces;
using Prisarix.Heating.Nets.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.Heating.Nets.Calc;

internal sealed class HeatingCirculatingRing: IHeatingCirculatingRing
{
    private readonly List<IHeatingCalcModelObject> _objects = new List<IHeatingCalcModelObject>();
    private readonly List<IHeatingSegment> _segments = new List<IHeatingSegment>();
    
  
    
    internal HeatingCirculatingRing(IEnumerable<IHeatingCalcModelObject> objects, bool selectedForBalancing)
    {
        Guard.ThrowIf.Argument.IsNull(objects, nameof(objects));
        // The ring gets the localized ring label as its name and starts with no pressure
        // difference.
        Name = LocalizationManagerExtension.GetLocalizedString(HtNetsLocalizationDictionary.Кольцо);
        _objects.AddRange(objects);
        PreassureDiff = 0;
        SelectedForBalancing = selectedForBalancing;
    }
    public IEnumerable<IHeatingCalcModelObject> Objects => _objects;

    public string StandPipes
    {
        get
        {
            // Collects the distinct non-empty stand pipe names of the ring's traces, joined with
            // ", ", or an empty string when there are none.
            List<string> standPipesList = Objects.OfType<IHeatingCalcTraceModelObject>().
                Where(trace => !string.IsNullOrEmpty(trace.TraceSegment.StandPipeName)).
                Select(obj => obj.TraceSegment.StandPipeName).Distinct().ToList();
            if (!standPipesList.Any())
            {
                return string.Empty;
            }

            return standPipesList.Aggregate((s, s1) => s + ", " + s1);
        }
    }

    public string PressureRegulationFixtures
    {
        get
        {
            var fixtures = string.Empty;
            // Each fixture description is followed by a newline, and trailing newline characters
            // are trimmed from the result.
            return Objects.OfType<IHeatingCalcRegulationFixtureModelObject>().Aggregate(fixtures,
                (current, regFixture) => current + (GetFormattedRegulationFixtureDescription(regFixture) + Environment.NewLine)).TrimEnd(Environment.NewLine.ToCharArray());
        }
    }

    private string GetFormattedRegulationFixtureDescription(IHeatingCalcRegulationFixtureModelObject pressureRegulationFixture)
    {
        // Without a comment the pressure is formatted through DoubleParser. With a comment it uses
        // the invariant string followed by the comment.
        if (string.IsNullOrEmpty(pressureRegulationFixture.PressureRegulationComment))
        {
            return string.Format(LocalizationManagerExtension.GetLocalizedString(HtNetsLocalizationDictionary._0_кПа),
                DoubleParser.ToString(pressureRegulationFixture.RealPressureLoss, (string) null));
        }
        else
        {
            return string.Format(LocalizationManagerExtension.GetLocalizedString(HtNetsLocalizationDictionary._0_кПа__1_),
                pressureRegulationFixture.RealPressureLoss.ToInvariantString(),
                pressureRegulationFixture.PressureRegulationComment);
        }
    }

    /// <summary>
    /// Segments are grouped from objects implementing IHeatingCalcTrace, while numbering iterates
    /// IHeatingCalcTraceModelObject.
    /// </summary>
    private IEnumerable<IHeatingCalcTrace> Traces => Objects.OfType<IHeatingCalcTrace>();
    /// <summary>
    /// Converts pascals to kilopascals rounded to two decimals, so 12340 Pa becomes 12.34.
    /// </summary>
    public double RegulationPreassureDiffInkPa => Math.Round(RegulationPreassureDiff / 1000, 2);

    public IEnumerable<IHeatingSegment> Segments => _segments;
    public bool SelectedForBalancing { get; set; }

    public string Name { get; set; }

    public void RecalcRingParams()
    {
        // Local resistance is recalculated first so each trace's coefficient sum is current. The
        // totals are reset because they accumulate with +=, and repeated calls would otherwise add
        // up.
        HydralicCalcHelper.RecalcLocalResistance(_objects);
        ResetCalcParams();
        foreach (IHeatingCalcTraceModelObject trace in Objects.OfType<IHeatingCalcTraceModelObject>())
        {
            Length += trace.Length;
            PressureLossToFriction += trace.PressureLossToFriction;
            CoefficientsOfLocalResistanceSum += trace.CoefficientsOfLocalResistanceSum;
            PressureLossToLocalResistance += trace.PressureLossToLocalResistance;
        }
    }

    private void ResetCalcParams()
    {
        Length = 0;
        PressureLossToFriction = 0;
        CoefficientsOfLocalResistanceSum = 0;
        PressureLossToLocalResistance = 0;
    }

    public double Length { get; private set; }

    public double PreassureLoss => PressureLossToFriction + PressureLossToLocalResistance;

    public double PressureLossToFriction { get; private set; }

    public double PressureLossToLocalResistance { get; private set; }

    public double CoefficientsOfLocalResistanceSum { get; private set; }

    /// <summary>
    /// With zero Length (no traces, or before recalculation) these averages become NaN or infinity
    /// rather than throwing.
    /// </summary>
    public double AveragePreassureLoss => PreassureLoss / Length;

    public double AveragePreassureLossToFriction => PressureLossToFriction / Length;

    public bool IsMain { get; set; }
    public double PreassureDiff { get; set; }
    public double RegulationPreassureDiff { get; set; }

    /// <summary>
    /// Numbers unnumbered trace segments from startNumber, starting a new number when flow or pipe
    /// changes from the previous segment or that segment was numbered by an earlier ring, and
    /// returns the last number used so the next ring continues from it.
    /// </summary>
    public int CreateSegments(int startNumber)
    {
        RecalcRingParams();
        IHeatingCalcTraceModelObject prevTrace = null;
        bool prevNumberedHere = false;
        foreach (IHeatingCalcTraceModelObject trace in Objects.OfType<IHeatingCalcTraceModelObject>())
        {
            // An already numbered trace keeps its number and breaks the current run.
            if (trace.Section > 0)
            {
                prevTrace = trace;
                prevNumberedHere = false;
                continue;
            }

            // For example, with start 5 and traces A, B (same flow and pipe as A), C (numbered 2
            // by another ring) and D: A gets 5, B stays 5, C is skipped, D gets 6, and 6 is
            // returned.
            if (prevTrace != null && (!prevNumberedHere || !SameSection(trace, prevTrace)))
            {
                startNumber++;
            }

            trace.Section = startNumber;
            prevTrace = trace;
            prevNumberedHere = true;
        }

        // Segments are rebuilt from scratch on each call and include traces numbered by other
        // rings.
        _segments.Clear();
        _segments.AddRange(Traces.GroupBy(trace => trace.Section)
            .Select(segmentGroup => new HeatingCalcSegment(segmentGroup.ToList(), segmentGroup.Key)));
        return startNumber;
    }

    private bool SameSection(IHeatingCalcTraceModelObject first, IHeatingCalcTraceModelObject second)
    {
        // Two traces share a section when flows are equal within epsilon and either both pipes are
        // missing or both have the same DbId.
        return first.CoolantFlow.EqualsWithEpsilon(second.CoolantFlow) &&
               ((first.Pipe == null && second.Pipe == null) || (first.Pipe != null && second.Pipe != null &&
                                                                first.Pipe.DbId == second.Pipe.DbId));
    }
}
