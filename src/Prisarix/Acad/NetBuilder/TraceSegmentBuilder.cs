/*
 * Rebuilds a trace's child segments from the graph iterator's line-segment list, one TraceSegment
 * per entry. Existing segments are reused in content-list order before new ones are made through
 * the parts factory, and any left unused are deleted. Each segment gets its two end joints and a
 * model-scaled length. Last, the trace's own node links are cleared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad.Interop.Dto;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.NetBuilder.VerticalStructObject;
using Prisarix.Common.Nets;
using Prisarix.Utils;

namespace Prisarix.Acad.NetBuilder;

[Component]
internal sealed class TraceSegmentBuilder : ITraceSegmentBuilder
{
    private readonly IVosPartsFactory _partsFactory;
    private readonly IWoHLGraphIterator _woHlGraphIterator;
    private readonly ICadScaleService _cadScaleService;

    public TraceSegmentBuilder(IVosPartsFactory partsFactory, IWoHLGraphIterator woHlGraphIterator, ICadScaleService cadScaleService)
    {
        Guard.ThrowIf.Argument.IsNull(partsFactory, nameof(partsFactory));
        Guard.ThrowIf.Argument.IsNull(woHlGraphIterator, nameof(woHlGraphIterator));
        Guard.ThrowIf.Argument.IsNull(cadScaleService, nameof(cadScaleService));

        _partsFactory = partsFactory;
        _woHlGraphIterator = woHlGraphIterator;
        _cadScaleService = cadScaleService;
    }

    /// <summary>
    /// A null segment list throws. A segment gets joints only when both ends open as joint objects,
    /// but its length is always set. Length is the paper-to-model scaled length times the slope
    /// ratio. Example: a paper length that scales to 2.0 with ratio 1.05 gives 2.1.
    /// </summary>
    public void BuildSegments(IAcadTrace trace)
    {
        var net = ((INetObject)trace).Net;
        _woHlGraphIterator.GetLineSegmentList(out var segList, trace.AcId, false);
        Guard.ThrowIf.Variable.IsNull(segList, nameof(segList));

        var usedSegments = new List<ITraceSegment>();
        var slopeLengthRatio = trace.SlopeLengthRatio;
        foreach (var item in segList!)
        {
            var segment = GetNextSegment(trace, usedSegments);

            var prevJoint = net.OpenObject(item.PrevNodeId) as IJointObject;
            var nextJoint = net.OpenObject(item.NextNodeId) as IJointObject;
            if (prevJoint != null && nextJoint != null)
            {
                segment.Nodes.Add(prevJoint);
                segment.Nodes.Add(nextJoint);
            }

            segment.SegmentLength = _cadScaleService.GetSizeScaledToModel(trace.AcId.paperId, item.Length)
                                    * slopeLengthRatio;
        }

        DeleteExtraSegments(trace, usedSegments);
        trace.Nodes.RemoveAll();
    }

    /// <summary>
    /// Takes the first TraceSegment not used in this pass; otherwise it creates one, adds it and
    /// marks the trace modified. SegmentId is the usage order (0, 1, 2, …), and old node links are
    /// cleared so rebuilt links do not pile up.
    /// </summary>
    private TraceSegment GetNextSegment(IAcadObject acadTrace, ICollection<ITraceSegment> usedSegments)
    {
        var segment = acadTrace.ContentList.OfType<TraceSegment>().FirstOrDefault(inst => !usedSegments.Contains(inst));
        if (segment == null)
        {
            segment = _partsFactory.GetVerticalObject<TraceSegment>(((INetObject)acadTrace).Net, acadTrace.AcId.paperId, typeof(TraceSegment));
            acadTrace.ContentList.Add(segment);
            acadTrace.Modify();
        }
        segment.SegmentId = usedSegments.Count;
        segment.Nodes.RemoveAll();
        usedSegments.Add(segment);
        return segment;
    }

    /// <summary>
    /// Deletes segments not reused in this pass. Example: a trace holding four segments whose list
    /// now has three entries loses the fourth.
    /// </summary>
    private void DeleteExtraSegments(IAcadObject acadTrace, ICollection<ITraceSegment> usedSegments)
    {
        var segList = acadTrace.ContentList.OfType<ITraceSegment>().Where(seg => !usedSegments.Contains(seg)).ToList();
        foreach (var seg in segList)
        {
            Guard.ThrowIf.Variable.IsNull(seg, nameof(seg));
            ((IAcadObject)seg).Delete();
        }
    }
}
