/*
 * Finds which selected traces continue the start traces, using a breadth-first search over the
 * network graph. Each dequeued trace is followed out of its far control point to the node there. A
 * connected selected trace joins only when its end at that node has the same height as the current
 * trace's end. Each accepted link is stored as a parent-to-child transition together with the node
 * that joins them. The search fails outright if a start trace is outside the selection set or a
 * visited trace cannot be opened.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.SlopeTraceKit;
using Prisarix.Extensions;

namespace Prisarix.CAE.Module.ChangeSlopeOfTraces;

internal sealed class SlopeTraceGraphTraversalEngine
{
    public bool TryTraverse(
        List<VisitInfo> startTraces,
        ChangeSlopeContext context,
        IWoHLGraphIterator netGraphIterator,
        [NotNullWhen(true)] out TraversalData? traversalData)
    {
        var cachedNodes = new Dictionary<TraversalCompositeId, GlobalId>();
        var transitions = new Dictionary<GlobalId, List<GlobalId>>();
        // All selected traces are taken from the network of the first one; First throws when the
        // selection set is empty.
        var network = context.SelectionSet.Values.First().Net;
        var tracesFromOriginTrace = context.SelectionSet;
        var netNodeProcessedIds = new HashSet<GlobalId>();
        // Nodes and traces are tracked separately: a node is expanded once, and a trace already
        // dequeued is not linked again from another node.
        var processedTraceIds = new HashSet<GlobalId>();

        // Очередь вершин, в которых находятся трассы. Каждый элемент - трасса
        // с привязанной к ней вершиной.
        var toVisit = new Queue<VisitInfo>();
        foreach (var start in startTraces)
        {
            if (!context.SelectionSet.ContainsKey(start.TraceId))
            {
                traversalData = null;
                return false;
            }

            toVisit.Enqueue(new(start.TraceId, start.StartCpInd));
        }

        GlobalId node = default;
        while (toVisit.TryDequeue(out var visitInfo))
        {
            processedTraceIds.Add(visitInfo.TraceId);
            // The visit index is the end the trace was entered from, so XOR with 1 picks the
            // opposite end: entered at 0 gives 1, entered at 1 gives 0.
            var neighborCpInd = visitInfo.StartCpInd ^ 1;
            var currentTraceId = visitInfo.TraceId;
            if (!network.TryOpenObjectAs<ISlopeTrace>(currentTraceId, out var currentTrace))
            {
                traversalData = null;
                return false;
            }
            netGraphIterator.GetNode(out node, currentTraceId, neighborCpInd);
            if (node.IsNull)
                continue;
            // Add returns false for a node seen before, which keeps cycles in the network from
            // expanding the same node again.
            if (!netNodeProcessedIds.Add(node))
                continue;

            // Получим смежные ветви для обрабатываемого ветви по индексу его рабочего конца.
            netGraphIterator.GetNodeObjects(out var connIds, out _, node);
            Guard.ThrowIf.Argument.IsNull(connIds);
            foreach (var branchId in connIds)
            {
                if (branchId.IsNull)
                    continue;
                if (!network.TryOpenObjectAs<ISlopeTrace>(branchId, out var branch))
                    continue;

                // Пропускаем уже посещённые.
                if (processedTraceIds.Contains(branchId))
                    continue;
                if (!tracesFromOriginTrace.ContainsKey(branchId))
                    continue;

                // The branch's end at this node becomes its entry end, so its own expansion later
                // continues from its other end.
                var branchCpInd = netGraphIterator.GetCpIndexByNode(node, branchId);
                if (IsTracesOnSameHeight(currentTrace, neighborCpInd, branch, branchCpInd))
                {
                    toVisit.Enqueue(new(branchId, branchCpInd));
                    transitions.GetOrAdd(currentTraceId, () => []).Add(branchId);
                    cachedNodes.TryAdd(new TraversalCompositeId(currentTraceId, branchId), node);
                }
            }
        }

        traversalData = new TraversalData(cachedNodes, transitions);
        return true;
    }

    /// <summary>
    /// Heights are read from the unmodified traces, because the whole traversal finishes before any
    /// height is written; only ends matching within 1e-5 count as connected.
    /// </summary>
    private bool IsTracesOnSameHeight(ISlopeTrace fromTrace, int fromTraceCpInd, ISlopeTrace toTrace, int toTraceCpInd)
    {
        var fromTraceHeight = fromTrace.GetHeightByCpIndex(fromTraceCpInd);
        var toTraceHeight = toTrace.GetHeightByCpIndex(toTraceCpInd);

        return fromTraceHeight.EqualsWithEpsilon(toTraceHeight, 1e-5);
    }
}
