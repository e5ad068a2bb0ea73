/*
 * Try-pattern selection of a trace segment, starting from a given one. MaybeNullWhen(false) means
 * that selected may be null whenever the call returns false.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Prisarix.SCS;

namespace Prisarix.ObjectLib.WireCommon.Traces.Trace.SegmentSelection;

public interface ITraceTargetSelector
{
    bool TrySelect(IScsWireTraceSegment trace, [MaybeNullWhen(false)] out IScsWireTraceSegment selected);
    /// <summary>
    /// This overload adds a filter over ScsVerticalStructSegment values, so only segments that pass
    /// it count.
    /// </summary>
    bool TrySelect(IScsWireTraceSegment trace, Predicate<ScsVerticalStructSegment> filter, [MaybeNullWhen(false)] out IScsWireTraceSegment selected);
    /// <summary>
    /// The out type is IScsWireTraceSegment, so the result can be a passing segment or the whole
    /// trace object.
    /// </summary>
    bool TrySelectSegmentOrWholeObject(IScsWireTraceSegment trace, Predicate<ScsVerticalStructSegment> isAvailable, [MaybeNullWhen(false)] out IScsWireTraceSegment selected);
}
