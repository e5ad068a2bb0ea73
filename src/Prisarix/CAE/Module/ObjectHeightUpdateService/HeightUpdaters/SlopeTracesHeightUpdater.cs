/*
 * Shifts a sloped or horizontal trace by the context offset and handles the traces joined to its
 * two ends. The steps run in a fixed order. First, connected unselected traces whose end height
 * equals the source end are pulled along, if the user picks that mode. Next, the source trace's
 * own heights are shifted. Finally, unless pulling was chosen, a vertical trace is installed at
 * each end node through the router service. The move mode is stored in the shared context, so the
 * choice made for one trace applies to the rest of the same update run.
 */
using System;
using System.Linq;

using Prisarix.Acad;
using Prisarix.Acad.Interop;
using Prisarix.Acad.Objects;
using Prisarix.Acad.SlopeTraceKit;
using Prisarix.CAE.Module.TraceRouter;
using Prisarix.Extensions;
using Prisarix.Utils;
using NativeComponent = Prisarix.Acad.Interop.NativeComponent;

namespace Prisarix.CAE.Module.ObjectHeightUpdateService.HeightUpdaters;

/// <summary>
///     Сервис обновления высоты для трасс <see cref="ISlopeTrace" />
/// </summary>
[Component]
internal class SlopeTracesHeightUpdater : IObjectHeightUpdater
{
    /// <summary>
    /// The router builds vertical traces, and the setter provider supplies empty parameter holders
    /// filled from the source trace. The mode provider is asked only when the context mode is still
    /// NotSpecified.
    /// </summary>
    private readonly ITraceRouterService _routerService;
    private readonly IEmptyTraceDataSetterProvider _traceDataSetterProvider;
    private readonly ITraceMoveModeProvider _traceMoveModeProvider;

    public SlopeTracesHeightUpdater(
        ITraceMoveModeProvider traceMoveModeProvider,
        ITraceRouterService routerService,
        IEmptyTraceDataSetterProvider traceDataSetterProvider)
    {
        Guard.ThrowIf.Argument.IsNull(traceMoveModeProvider);
        Guard.ThrowIf.Argument.IsNull(routerService);
        Guard.ThrowIf.Argument.IsNull(traceDataSetterProvider);
        _traceMoveModeProvider = traceMoveModeProvider;
        _routerService = routerService;
        _traceDataSetterProvider = traceDataSetterProvider;
    }

    /// <inheritdoc />
    public bool CanUpdateHeight(IUpdateHeightContext context)
    {
        return context.TargetObject is ISlopeTrace;
    }

    /// <inheritdoc />
    public void UpdateHeight(IUpdateHeightContext context)
    {
        Guard.ThrowIf.Argument.IsNull(context, nameof(context));
        if (context.TargetObject is not ISlopeTrace sourceTrace)
        {
            throw new NotSupportedException();
        }

        // Connected traces are compared against the source's old end heights, so this must run
        // before the source is shifted. Otherwise no end would match.
        PullUpConnectedTraces(sourceTrace, context);
        UpdateSourceTraceHeight(sourceTrace, context);
        InstallVerticalTrace(sourceTrace, context);
    }

    /// <summary>
    /// The view is refreshed first so the graph queries below see the shifted trace. Then end 0 and
    /// end 1 are handled in turn.
    /// </summary>
    private void InstallVerticalTrace(IObjectView sourceTrace, IUpdateHeightContext context)
    {
        sourceTrace.UpdateView();
        UpdateVerticalTracesByCpIndex(sourceTrace, 0, context);
        UpdateVerticalTracesByCpIndex(sourceTrace, 1, context);
    }

    private void UpdateVerticalTracesByCpIndex(IAcadObject sourceTrace, int sourceCpInd, IUpdateHeightContext context)
    {
        IAcadNet net = ((INetObject)sourceTrace).Net;
        NativeComponent.IWoHLGraphIterator iterator = ((INetObject)sourceTrace).Net.WoHlGraphIterator;
        GlobalId nodeId = default;
        // Looks up the graph node at the given end. A free end yields a null id and nothing is
        // installed there.
        iterator.GetNode(out nodeId, sourceTrace.AcId, sourceCpInd);
        if (nodeId.IsNull)
        {
            return;
        }

        if (!net.TryOpenObjectAs(nodeId, out AcadJoint node))
        {
            return;
        }

        iterator.GetNodeObjects(out GlobalId[] connObjsIds, out GlobalId[] _, node.AcId);
        Guard.ThrowIf.Variable.IsNull(connObjsIds);

        #region проверяем, попали ли трассы, подключенные к ноде, в selectionSet, если все попали - пропускаем

        // When every object at the node is part of the selection, all of them move together and no
        // vertical link is needed.
        if (connObjsIds.All(connObjId => context.SelectionSet.ContainsKey(connObjId)))
        {
            return;
        }

        #endregion

        // Runs for any mode other than PullUpConnectedTraces. This includes NotSpecified when no
        // connected end matched and so no mode was ever asked for.
        if (context.CurrentTraceMoveMode != TraceMoveMode.PullUpConnectedTraces)
        {
            ITraceDataSetter traceDataSetter = _traceDataSetterProvider.ProvideEmptyTraceDataSetter();
            traceDataSetter.GetParamsFromObject(sourceTrace);
            _routerService.InstallVerticalTrace(net, node, traceDataSetter);
        }
    }

    /// <summary>
    /// A horizontal trace has only its first height set. A sloped one gets both ends moved by the
    /// same offset, for example 3000/2500 mm with offset -200 becomes 2800/2300 mm.
    /// </summary>
    private void UpdateSourceTraceHeight(ISlopeTrace slopeTrace, IUpdateHeightContext context)
    {
        double firstHeightMm = slopeTrace.FirstPointHeight;
        double lastHeightMm = slopeTrace.LastPointHeight;
        double difference = context.Offset;
        firstHeightMm += difference;
        lastHeightMm += difference;
        if (slopeTrace.SlopeOrHorizontal == SlopeOrHorizontal.Horizontal)
        {
            slopeTrace.FirstPointHeight = firstHeightMm;
        }
        else
        {
            slopeTrace.FirstPointHeight = firstHeightMm;
            slopeTrace.LastPointHeight = lastHeightMm;
        }

        slopeTrace.SaveMe();
    }

    private void PullUpConnectedTraces(ISlopeTrace slopeTrace, IUpdateHeightContext context)
    {
        PullUpConnectedTraceNode(slopeTrace, 0, context);
        PullUpConnectedTraceNode(slopeTrace, 1, context);
    }

    /// <summary>
    ///     Переносит подключенные трассы в ноде ниже или выше
    /// </summary>
    /// <param name="sourceTrace"> Исходная трасса </param>
    /// <param name="sourceCpInd"> Индекс узла исходной трассы </param>
    private void PullUpConnectedTraceNode(ISlopeTrace sourceTrace, int sourceCpInd, IUpdateHeightContext context)
    {
        // Visits every other object at the node. It skips the source itself, objects that are also
        // selected (they move on their own), and objects that are not slope traces.
        IAcadNet net = ((INetObject)sourceTrace).Net;
        NativeComponent.IWoHLGraphIterator iterator = ((INetObject)sourceTrace).Net.WoHlGraphIterator;
        GlobalId nodeId = default;
        iterator.GetNode(out nodeId, sourceTrace.AcId, sourceCpInd);
        if (nodeId.IsNull)
        {
            return;
        }

        iterator.GetNodeObjects(out GlobalId[] connObjsIds, out GlobalId[] _, nodeId);
        Guard.ThrowIf.Variable.IsNull(connObjsIds);
        foreach (GlobalId connObjectId in connObjsIds)
        {
            if (connObjectId == sourceTrace.AcId)
            {
                continue;
            }

            if (context.SelectionSet.ContainsKey(connObjectId))
            {
                continue;
            }

            if (!net.TryOpenObjectAs(connObjectId, out ISlopeTrace otherTrace))
            {
                continue;
            }

            // Finds which end of the connected trace touches this node so its matching height can
            // be compared and changed.
            int targetCpInd = iterator.GetCpIndexByNode(nodeId, connObjectId);
            PullOtherTraceIfNeed(sourceTrace, sourceCpInd, otherTrace, targetCpInd, context);
        }
    }

    /// <summary>
    ///     Если высоты концов исходной трассы и целевой трассы равны -> поднимаем целевую трассу
    /// </summary>
    /// <param name="sourceTrace"> Исходная трасса </param>
    /// <param name="sourceCpIndex"> Индекс конца трассы </param>
    /// <param name="targetTrace"> Целевая трасса </param>
    /// <param name="targetCpInd"> Индекс конца трассы </param>
    private void PullOtherTraceIfNeed(ISlopeTrace sourceTrace, int sourceCpIndex, ISlopeTrace targetTrace,
        int targetCpInd, IUpdateHeightContext context)
    {
        double targetHeight = GetHeightByCpInd(targetTrace, targetCpInd);
        double sourceHeight = GetHeightByCpInd(sourceTrace, sourceCpIndex);
        // Ends are treated as joined when their heights differ by less than 10E-6, which is
        // 0.00001.
        if (targetHeight.EqualsWithEpsilon(sourceHeight, 10E-6))
        {
            // The mode is requested lazily, only when a matching end is first found. The provider
            // never returns NotSpecified, so the user is asked at most once per context.
            if (context.CurrentTraceMoveMode == TraceMoveMode.NotSpecified)
            {
                context.CurrentTraceMoveMode = _traceMoveModeProvider.GetTraceMoveMode();
            }

            if (context.CurrentTraceMoveMode == TraceMoveMode.PullUpConnectedTraces)
            {
                // Only the touching end moves. For example, a target end at 3000 mm with offset
                // 500 goes to 3500 mm.
                SetTraceEndHeight(targetTrace, targetCpInd, targetHeight + context.Offset);
            }
        }
    }

    /// <summary>
    /// Index 0 means the first point, and any other index is read as the last point.
    /// </summary>
    private double GetHeightByCpInd(ISlopeTrace trace, int cpInd)
    {
        if (cpInd.Equals(0))
        {
            return trace.FirstPointHeight;
        }

        return trace.LastPointHeight;
    }

    /// <summary>
    /// Rewrites one end and then re-derives the slope kind. For example, first 3000 and last 3500
    /// with index 0 set to 3500 makes the ends equal, so the trace becomes Horizontal at 3500. An
    /// index other than 0 or 1 leaves both heights as they were but still re-derives the kind.
    /// </summary>
    private void SetTraceEndHeight(ISlopeTrace targetTrace, int targetCpIndex, double newHeight)
    {
        double firstHeightMm = targetTrace.FirstPointHeight;
        double lastHeightMm = targetTrace.LastPointHeight;
        if (targetCpIndex.Equals(0))
        {
            firstHeightMm = newHeight;
        }
        else if (targetCpIndex.Equals(1))
        {
            lastHeightMm = newHeight;
        }

        if (firstHeightMm.EqualsWithEpsilon(lastHeightMm, 10E-6))
        {
            targetTrace.SlopeOrHorizontal = SlopeOrHorizontal.Horizontal;
            targetTrace.FirstPointHeight = firstHeightMm;
        }
        else
        {
            targetTrace.SlopeOrHorizontal = SlopeOrHorizontal.Slope;
            targetTrace.FirstPointHeight = firstHeightMm;
            targetTrace.LastPointHeight = lastHeightMm;
        }

        // Saved and redrawn immediately, because these traces are not part of the selection and
        // are not refreshed by the caller's final view update.
        targetTrace.Save();
        targetTrace.UpdateView();
    }
}
