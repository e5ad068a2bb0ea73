/*
 * Chooses which part of a wire trace segment an operation should act on. Traces that are not
 * vertical are returned unchanged. For a vertical trace, its nested vertical struct segments are
 * collected recursively, zero-length ones are dropped, and the rest are sorted by upper height,
 * highest first. A single remaining candidate is taken without asking, and two or more go to the
 * choice dialog.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.CAE;
using Prisarix.Acad;
using Prisarix.Extensions;
using Prisarix.ObjectLib.WireCommon.Traces.Wire.CableSegment;
using Prisarix.SCS;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.WireCommon.Traces.Trace.SegmentSelection;

[Component]
[PublicAPI]
public sealed class TraceTargetSelector : ITraceTargetSelector
{
    /// <summary>
    /// Consulted only when two or more candidate segments remain, so the user is never asked when
    /// there is nothing to choose.
    /// </summary>
    private readonly IVerticalSegmentChoiceDialog _choiceDialog;

    public TraceTargetSelector(IVerticalSegmentChoiceDialog choiceDialog)
    {
        Guard.ThrowIf.Argument.IsNull(choiceDialog);
        
        _choiceDialog = choiceDialog;
    }

    public bool TrySelect(IScsWireTraceSegment trace, [MaybeNullWhen(false)] out IScsWireTraceSegment? selected)
    {
        Guard.ThrowIf.Argument.IsNull(trace);
        
        // An always-true filter makes the result depend only on segment lengths and on the dialog.
        return TrySelect(trace, _ => true, out selected);
    }

    public bool TrySelect(IScsWireTraceSegment trace, Predicate<ScsVerticalStructSegment> filter, [MaybeNullWhen(false)] out IScsWireTraceSegment? selected)
    {
        Guard.ThrowIf.Argument.IsNull(trace);
        Guard.ThrowIf.Argument.IsNull(filter);
        
        if (trace is not IScsVerticalWireTraceSegment verticalObject)
        {
            selected = trace;
            return true;
        }

        var segments = GetNonZeroLengthSegments(verticalObject);
        // With no non-zero segments the whole vertical object is the target. This check runs
        // before filtering, so it differs from the case where the filter rejects everything.
        if (segments.Count == 0)
        {
            selected = trace;
            return true;
        }
            
        // If the filter rejects every segment, the count drops to zero and control falls through
        // to the false result. For example, three segments that are all rejected give false and
        // null rather than the whole object.
        var _ = segments.RemoveAll(segment => !filter(segment));
        if (segments.Count == 1)
        {
            selected = segments[0];
            return true;
        }

        if (segments.Count > 1)
        {
            segments.Sort(CompareFromTopToBottom);
            // Cancelling the dialog also ends in the false result below.
            if (_choiceDialog.TryChoose(verticalObject, segments, out ScsVerticalStructSegment? chosen))
            {
                selected = chosen;
                return true;
            }
        }

        selected = null;
        return false;
    }

    public bool TrySelectSegmentOrWholeObject(
        IScsWireTraceSegment trace,
        Predicate<ScsVerticalStructSegment> isAvailable,
        [MaybeNullWhen(false)] out IScsWireTraceSegment? selected)
    {
        Guard.ThrowIf.Argument.IsNull(trace);
        Guard.ThrowIf.Argument.IsNull(isAvailable);
        
        if (trace is IScsVerticalWireTraceSegment verticalObject)
        {
            var segments = GetNonZeroLengthSegments(verticalObject);
            // Zero or one non-zero segment selects the whole object without a dialog. isAvailable
            // is not applied here; the dialog receives it with the full sorted list.
            if (segments is { Count: > 1 })
            {
                segments.Sort(CompareFromTopToBottom);
                return _choiceDialog.TryChooseSegmentOrWholeObject(verticalObject, segments, isAvailable, out selected);
            }
        }

        selected = trace;
        return true;
    }

    private static List<ScsVerticalStructSegment> GetNonZeroLengthSegments(IScsVerticalWireTraceSegment verticalObject)
    {
        var segments = verticalObject.GetChildrenRecursively<ScsVerticalStructSegment>();
        // The returned list is changed in place by RemoveAll and, later, by Sort.
        _ = segments.RemoveAll(segment => segment.Length.IsZero());
            
        return segments;
    }

    /// <summary>
    /// Arguments are compared in reverse, which sorts in descending order. With HeightUp values of
    /// 6 and 3, 3.CompareTo(6) is negative, so the segment at 6 comes first.
    /// </summary>
    private static int CompareFromTopToBottom(ScsVerticalStructSegment first, ScsVerticalStructSegment second) =>
        second.HeightUp.CompareTo(first.HeightUp);
}
