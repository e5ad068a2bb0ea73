/*
 * Replays a precomputed trace graph as a sequence of parent–child transitions for height
 * assignment. For each start trace it first yields a transition with no parent, then walks the
 * transitions map breadth-first from that trace. Each parent and child is paired with its
 * control-point index at the node they share, looked up in the connection-node cache. Enumeration
 * is lazy, so a consumer that writes heights between steps has already handled a trace before any
 * of that trace's children are yielded.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.SlopeTraceKit;

namespace Prisarix.CAE.Module.ChangeSlopeOfTraces;

/// <summary>
/// Граф трасс, по которому выполняется изменение уклона.
/// </summary>
internal sealed class SlopeTraceGraph
{
    /// <summary>
    /// Start traces with the control-point index each walk begins from; each one is the root of a
    /// separate breadth-first walk.
    /// </summary>
    private readonly List<VisitInfo> _start;
    /// <summary>
    /// Adjacency from a trace to the traces reached through its far end; a trace with no entry here
    /// has no children and ends its branch of the walk.
    /// </summary>
    private readonly Dictionary<GlobalId, List<GlobalId>> _transitions;
    /// <summary>
    /// Node shared by each parent–child pair, keyed by the ordered pair of trace ids, so both sides
    /// of a transition can be resolved to the same point.
    /// </summary>
    private readonly Dictionary<TraversalCompositeId, GlobalId> _connectionNodes;
    private readonly ChangeSlopeContext _context;
    private readonly IWoHLGraphIterator _netGraphIterator;

    public SlopeTraceGraph(
        ChangeSlopeContext context,
        IWoHLGraphIterator netGraphIterator,
        List<VisitInfo> start,
        Dictionary<GlobalId, List<GlobalId>> transitions,
        Dictionary<TraversalCompositeId, GlobalId> connectionNodes)
    {
        Guard.ThrowIf.Argument.IsNull(transitions);
        Guard.ThrowIf.Argument.IsNull(connectionNodes);
        Guard.ThrowIf.Argument.IsNull(start);
        Guard.ThrowIf.Argument.IsNull(context);
        Guard.ThrowIf.Argument.IsNull(netGraphIterator);
        _context = context;
        _netGraphIterator = netGraphIterator;
        _start = start;
        _connectionNodes = connectionNodes;
        _transitions = transitions;
    }

    public IEnumerable<TraceTransition> IterateOver()
    {
        foreach (var start in _start)
        {
            Guard.ThrowIf.Variable.IsNull(start);
            yield return new TraceTransition(null, GetStartSlopeTrace(start));

            // Breadth-first queue: a child is enqueued only after its own transition is yielded,
            // so its children come after it in the sequence.
            var toVisitIds = new Queue<GlobalId>();
            toVisitIds.Enqueue(start.TraceId);
            while (toVisitIds.TryDequeue(out var parentId))
            {
                if (!_transitions.TryGetValue(parentId, out var childIds))
                    continue;

                Guard.ThrowIf.Invariant.Failed(childIds != null);
                foreach (var childId in childIds)
                {
                    // Both infos are taken at the same node, so the parent's index is its end
                    // facing the child and the child's index is its end facing the parent.
                    var sharedNode = GetNodeBetweenTraces(new TraversalCompositeId(parentId, childId));
                    var parentInfo = GetTraceInfo(parentId, sharedNode);
                    var childInfo = GetTraceInfo(childId, sharedNode);
                    yield return new TraceTransition(parentInfo, childInfo);
                    toVisitIds.Enqueue(childId);
                }
            }
        }
    }

    private TraceInfo GetTraceInfo(GlobalId traceId, GlobalId nodeId)
    {
        if (!_context.SelectionSet.TryGetValue(traceId, out var slopeTrace))
            throw new InvalidOperationException("Selection set does not contains trace.");

        Guard.ThrowIf.Invariant.Failed(slopeTrace != null);
        var cpIndex = _netGraphIterator.GetCpIndexByNode(nodeId, traceId);
        // The node must be an end of the trace; the index selects its first (0) or last (1)
        // control point.
        Guard.ThrowIf.Invariant.Failed(cpIndex != -1 && (cpIndex == 0 || cpIndex == 1));
        return new TraceInfo(slopeTrace, cpIndex);
    }

    private GlobalId GetNodeBetweenTraces(TraversalCompositeId compositeId)
    {
        if (!_connectionNodes.TryGetValue(compositeId, out var sharedNode))
            throw new InvalidOperationException("Cached node between traces not found.");

        Guard.ThrowIf.Invariant.Failed(!sharedNode.IsNull);
        return sharedNode;
    }

    private TraceInfo GetStartSlopeTrace(VisitInfo start)
    {
        if (!_context.SelectionSet.TryGetValue(start.TraceId, out var slopeTrace))
            throw new InvalidOperationException("Selection set does not contains origin trace.");

        Guard.ThrowIf.Variable.IsNull(slopeTrace);
        // The start index comes straight from the visit info rather than from a node lookup,
        // because the start end may have no node at all.
        return new TraceInfo(slopeTrace, start.StartCpInd);
    }
}
