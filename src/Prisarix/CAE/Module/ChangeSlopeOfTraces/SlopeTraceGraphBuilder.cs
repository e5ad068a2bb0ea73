/*
 * Builds the trace graph in two steps: it finds the start traces nearest the origin point, then
 * traverses connected traces of equal height from them. It returns null when traversal fails, so
 * the caller must treat null as nothing to change. Otherwise the graph receives the start list
 * together with the traversal's transitions and cached nodes.
 */
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;

namespace Prisarix.CAE.Module.ChangeSlopeOfTraces;

/// <summary>
/// Построитель графа трасс с уклонами.
/// </summary>
internal sealed class SlopeTraceGraphBuilder
{
    private readonly ChangeSlopeContext _context;
    private readonly IWoHLGraphIterator _netGraphIterator;

    public SlopeTraceGraphBuilder(
        ChangeSlopeContext context,
        IWoHLGraphIterator netGraphIterator)
    {
        Guard.ThrowIf.Argument.IsNull(context);
        Guard.ThrowIf.Argument.IsNull(netGraphIterator);
        _context = context;
        _netGraphIterator = netGraphIterator;
    }

    public SlopeTraceGraph? BuildGraph()
    {
        var startTracesFinder = new StartTracesFinder();
        var startTraces = startTracesFinder.GetStartTraces(_context, _netGraphIterator);
        var traversalEngine = new SlopeTraceGraphTraversalEngine();
        if (traversalEngine.TryTraverse(startTraces, _context, _netGraphIterator, out var traversalData))
            return new(_context, _netGraphIterator, startTraces, traversalData.Transitions, traversalData.ConnectionNodes);
        return null;
    }
}
