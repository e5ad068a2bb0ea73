/*
 * Chooses one ScsVerticalStructSegment from a read-only list for a vertical object, in Try form. A
 * false result means nothing was chosen, and the out value may then be null.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Prisarix.Acad;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.ObjectLib.WireCommon.Traces.Wire.CableSegment;
using Prisarix.SCS;

namespace Prisarix.ObjectLib.WireCommon.Traces.Trace.SegmentSelection;

public interface IVerticalSegmentChoiceDialog
{
    bool TryChoose(IAcadObject verticalObject, ReadOnlyList<ScsVerticalStructSegment> segments, [MaybeNullWhen(false)] out ScsVerticalStructSegment chosen);
    /// <summary>
    /// The out type, IScsWireTraceSegment, is broad enough to hold the vertical object itself, and
    /// isAvailable limits which segments can be chosen.
    /// </summary>
    bool TryChooseSegmentOrWholeObject(IScsVerticalWireTraceSegment verticalObject, ReadOnlyList<ScsVerticalStructSegment> segments, Predicate<ScsVerticalStructSegment> isAvailable, [MaybeNullWhen(false)] out IScsWireTraceSegment chosen);
}
