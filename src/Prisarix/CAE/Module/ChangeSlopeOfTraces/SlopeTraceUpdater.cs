/*
 * Entry point for changing trace slopes: builds the graph from the context and applies the
 * context's angle to each transition in the order the graph yields them. When no graph can be
 * built, nothing is changed.
 */
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Utils;

namespace Prisarix.CAE.Module.ChangeSlopeOfTraces;

[Component]
class SlopeTraceUpdater : ISlopeTraceUpdater
{
    private readonly IWoHLGraphIterator _netGraphIterator;


    public SlopeTraceUpdater(
        IWoHLGraphIterator netGraphIterator)
    {
        Guard.ThrowIf.Argument.IsNull(netGraphIterator);
        _netGraphIterator = netGraphIterator;
    }

    public void ChangeSlopeOfTraces(ChangeSlopeContext context)
    {
        Guard.ThrowIf.Argument.IsNull(context);
        var slopeTraceGraphBuilder = new SlopeTraceGraphBuilder(context, _netGraphIterator);
        var slopeTraceGraph = slopeTraceGraphBuilder.BuildGraph();
        if (slopeTraceGraph == null)
            return;

        var heightSetter = new SlopeTraceHeightSetter();
        foreach (var transition in slopeTraceGraph.IterateOver())
            heightSetter.ApplyTo(transition, context.SlopeAngleRadian);
    }
}
