/*
 * Writes new end heights onto one trace per transition so that the chain keeps a constant slope
 * angle. A start trace keeps the height at its entry end. Every later trace takes its entry-end
 * height from its parent's end at the shared node, which was written in an earlier step. The far
 * end is offset from the entry height by length times the tangent of the angle.
 */
using System;
using Prisarix.Acad;
using Prisarix.Acad.SlopeTraceKit;
using Prisarix.Extensions;

namespace Prisarix.CAE.Module.ChangeSlopeOfTraces;

internal sealed class SlopeTraceHeightSetter
{
    public void ApplyTo(TraceTransition transition, double slopeAngle)
    {
        if (transition.Parent == null)
            First(transition, slopeAngle);
        else
            Next(transition, slopeAngle);
    }

    private void First(TraceTransition transition, double slopeAngle)
    {
        Guard.ThrowIf.Argument.IsNull(transition);
        Guard.ThrowIf.Precondition.Failed(transition.Parent is null);

        var (_, currentTrace) = transition;
        var length = currentTrace.Trace.Length;
        var startCpHeight = currentTrace.Trace.GetHeightByCpIndex(currentTrace.CpInd);
        // Example: length 20 and angle 0.05 rad give tan ≈ 0.05004, so the far end sits about
        // 1.0008 higher; a negative angle lowers it instead.
        var nextCpHeight = startCpHeight + (length * Math.Tan(slopeAngle));

        // Rewriting the unchanged entry height still switches the trace to slope mode and
        // re-checks the horizontal case.
        UpdateHeightByCpIndex(currentTrace.Trace, currentTrace.CpInd, startCpHeight);
        UpdateHeightByCpIndex(currentTrace.Trace, currentTrace.CpInd ^ 1, nextCpHeight);
        currentTrace.Trace.Save();
        currentTrace.Trace.UpdateView(false);
    }

    private void Next(TraceTransition transition, double slopeAngle)
    {
        Guard.ThrowIf.Argument.IsNull(transition);

        var (parentTrace, currentTrace) = transition;
        Guard.ThrowIf.Precondition.Failed(parentTrace != null);
        var length = currentTrace.Trace.Length;
        var startCpHeight = parentTrace.Trace.GetHeightByCpIndex(parentTrace.CpInd);
        var nextCpHeight = startCpHeight + (length * Math.Tan(slopeAngle));

        UpdateHeightByCpIndex(currentTrace.Trace, currentTrace.CpInd, startCpHeight);
        UpdateHeightByCpIndex(currentTrace.Trace, currentTrace.CpInd ^ 1, nextCpHeight);
        currentTrace.Trace.Save();
        currentTrace.Trace.UpdateView(false);
    }

    /// <summary>
    /// The slope flag is set first and reset to horizontal only when both ends end up within 1e-5
    /// of each other, so a zero angle leaves the trace horizontal.
    /// </summary>
    private void UpdateHeightByCpIndex(ISlopeTrace trace, int cpInd, double height)
    {
        trace.SlopeOrHorizontal = SlopeOrHorizontal.Slope;
        if (cpInd == 0)
            trace.FirstPointHeight = height;
        else
            trace.LastPointHeight = height;

        if (trace.FirstPointHeight.EqualsWithEpsilon(trace.LastPointHeight, 1e-5))
            trace.SlopeOrHorizontal = SlopeOrHorizontal.Horizontal;
    }
}
