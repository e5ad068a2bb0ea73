/*
 * Runs the grooming pass over the SCS wire trace segments of a net, or over the segments found
 * among a given set of trace objects. Segments are picked by a type test on each node or object.
 * Each segment is groomed, then modified, and then each ScsVerticalStructSegment found recursively
 * under it is groomed in turn. FillVerticalCanals is a lighter pass: it skips segments that have
 * no vertical children, and for the rest it grooms the segment and those children without calling
 * Modify.
 */
using System;
using System.Collections.Generic;
using Guard;
using Prisarix.Acad;
using Prisarix.Common.Nets;
using Prisarix.ObjectLib.WireCommon.Traces.Trace;
using Prisarix.SCS;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.WireCommon.Canals;

[Component]
public sealed class ScsCanalFillerService : IScsCanalFillerService
{
    public void FillCanals(IAcadNet net)
    {
        foreach (var segment in GetNetWScsWireTraceSegments(net))
        {
            FillCanal(segment);
        }
    }

    /// <summary>
    /// Copies the matching nodes into a new list, so the filling loops walk that list rather than
    /// net.Nodes. A net with no wire trace segments gives an empty list.
    /// </summary>
    private IReadOnlyList<IScsWireTraceSegment> GetNetWScsWireTraceSegments(IAcadNet net)
    {
        var segments = new List<IScsWireTraceSegment>();
        foreach (INode node in net.Nodes)
        {
            if (node is IScsWireTraceSegment wireSegment)
            {
                segments.Add(wireSegment);
            }
        }

        return segments;
    }

    public void FillVerticalCanals(IAcadNet net)
    {
        ThrowIf.Argument.IsNull(net,nameof(net));
        foreach (var segment in GetNetWScsWireTraceSegments(net))
        {
            var verticalSegments = segment.GetChildrenRecursively<ScsVerticalStructSegment>();
            // A segment with no vertical parts is left untouched by this pass, including the
            // segment's own grooming.
            if (verticalSegments.Count <= 0)
                continue;
            segment.DoGrooming();
            GroomSegments(verticalSegments);
        }
    }

    public void FillCanals(IEnumerable<ITraceObject> traceObjects)
    {
        foreach (var traceObj in traceObjects)
        {
            if (traceObj is IScsWireTraceSegment wireSegment)
            {
                FillCanal(wireSegment);
            }
        }
    }

    /// <summary>
    /// The segment is groomed and modified before its vertical children are groomed, so the
    /// children are processed after the parent's changes.
    /// </summary>
    private void FillCanal(IScsWireTraceSegment wireSegment)
    {
        wireSegment.DoGrooming();
        wireSegment.Modify();
        GroomSegments(wireSegment.GetChildrenRecursively<ScsVerticalStructSegment>());
    }

    private static void GroomSegments(IEnumerable<ScsVerticalStructSegment> segments)
    {
        foreach (var verticalSegment in segments)
        {
            verticalSegment.DoGrooming();
        }
    }
}
