/*
 * Chooses where a slope change starts: the selected trace end closest to the context's origin
 * point, then the selected traces attached at that end's node. Each result carries its
 * control-point index at that node, which traversal later uses as the entry end.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Extensions;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.SlopeTraceKit;
using Prisarix.Utils.Point3d;

namespace Prisarix.CAE.Module.ChangeSlopeOfTraces;

internal sealed class StartTracesFinder
{
    public List<VisitInfo> GetStartTraces(
        ChangeSlopeContext context,
        IWoHLGraphIterator netGraphIterator)
    {
        Guard.ThrowIf.Argument.IsNull(context);
        Guard.ThrowIf.Argument.IsNull(netGraphIterator);

        var nearestTraceInfo = FindNearestTraceInfo(context);
        return FindConnectedTraces(nearestTraceInfo, context, netGraphIterator);
    }

    private VisitInfo FindNearestTraceInfo(ChangeSlopeContext context)
    {
        Guard.ThrowIf.Argument.IsNull(context);

        var nearestCpInd = -1;
        ISlopeTrace? nearestTrace = null;
        var minDistance = double.MaxValue;
        foreach (var trace in context.SelectionSet.Values.WhereNotNull())
            for (var cpInd = 0; cpInd <= 1; cpInd++)
            {
                Point3d nodePos = trace.GetCpPosition(cpInd);
                var distance = nodePos.DistanceTo(context.OriginPoint);
                // The strict comparison keeps the first end found when two ends are equally close.
                if (distance < minDistance)
                {
                    nearestTrace = trace;
                    nearestCpInd = cpInd;
                    minDistance = distance;
                }
            }

        // Fails when the selection set holds no non-null trace, since no end is then chosen.
        Guard.ThrowIf.Postcondition.Failed(nearestTrace is not null && (nearestCpInd is 0 or 1));
        return new(nearestTrace.AcId, nearestCpInd);
    }

    private List<VisitInfo> FindConnectedTraces(
        VisitInfo nearestTraceInfo,
        ChangeSlopeContext context,
        IWoHLGraphIterator netGraphIterator)
    {
        var (traceId, cpInd) = nearestTraceInfo;
        var traceVisitInfos = new List<VisitInfo>();
        GlobalId node = default;
        netGraphIterator.GetNode(out node, traceId, cpInd);

        // An end with no node has no neighbours, so the nearest trace alone becomes the start.
        if (node.IsNull)
            traceVisitInfos.Add(new VisitInfo(traceId, cpInd));
        else
        {
            netGraphIterator.GetNodeObjects(out var connIds, out _, node);
            Guard.ThrowIf.Argument.IsNull(connIds);
            foreach (var connId in connIds)
            {
                // Connected traces outside the selection are ignored.
                if (!context.SelectionSet.TryGetValue(connId, out _))
                    continue;
                var otherCpInd = netGraphIterator.GetCpIndexByNode(node, connId);
                // Connected objects whose index at the node is neither 0 nor 1 are skipped.
                if (otherCpInd == 0 || otherCpInd == 1)
                    traceVisitInfos.Add(new VisitInfo(connId, otherCpInd));
            }
        }

        return traceVisitInfos;
    }
}
