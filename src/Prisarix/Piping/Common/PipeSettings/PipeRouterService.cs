/*
 * Routes and edits pipe traces in the CAD drawing on top of TraceRouterService, showing a floating
 * property page built from the current pipe settings while the user picks points or segments.
 * Commands start in AddPipe, ChangeTube or TraceRouteTwoObjects. The first two go through
 * ExecuteDrawTrace, which checks the document space, gives the page the CAD window as owner, runs
 * the create or change routine and always closes the page. The protected overrides are hooks the
 * base class invokes during routing: they record vertex height flags, apply 3D axis offsets, copy
 * setter data onto traces and decide whether a joint gets a fitting or a vertical pipe. When a
 * vertical pipe is placed at a joint, traces whose tubes clash with a main trace are shortened and
 * rejoined through a short indent segment and a second vertical pipe.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Interop;
using Prisarix.Acad;
using Prisarix.Acad.FloatingPropertyPage;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Module;
using Prisarix.Acad.Net;
using Prisarix.Acad.ObjectsStuff;
using Prisarix.CAE;
using Prisarix.CAE.Module;
using Prisarix.CAE.Module.EventReactor;
using Prisarix.CAE.Module.TraceRouter;
using Prisarix.Extensions;
using Prisarix.Piping.Common.Base;
using Prisarix.Piping.Common.Fitting;
using Prisarix.Piping.Common.Localization;
using Prisarix.Piping.Common.Module;
using Prisarix.Piping.Common.Pipes;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.Piping.Common.PipeSettings
{
    /// <summary>
    /// Pipe-specific router that passes most of its constructor dependencies on to the base class
    /// and keeps some of the same instances itself.
    /// </summary>
    [Component]
    public class PipeRouterService : TraceRouterService, IPipeRouterService
    {
        /// <summary>
        /// Fields set once in the constructor; several hold the same instances the base class
        /// receives, so both layers work on the same services.
        /// </summary>
        private readonly IPipeSettingsFactory _pipeSettingsFactory;
        private readonly IHtSettingService _htSettingService;
        private readonly IAcadArxService _acadArxService;
        private readonly IPaperSizeService _paperSizeService;
        private readonly ICaeObjectHighlightService _caeObjectHighlightService;
        private readonly IUgoBaseComponent _ugoBaseComponent;
        private readonly IWoObjectFactory _woObjectFactory;
        private readonly IUgoTypes _ugoTypes;
        private readonly Acad.Ifaces.ICaeErrorMessages _caeErrorMessages;
        private readonly IAcadNetFactory _netFactory;
        private readonly IMessageBox _messageBox;
        private readonly IWoHLGraphIterator _woHLGraphIterator;
        private readonly IAcadWoLinker _acadServicesLinkService;
        private readonly IScaledSelectionService _acadServicesScaledSelection;
        private readonly IWoFactory _acadServicesWoFactory;
        private readonly IEngProjectService _engProjectService;

        /// <summary>
        /// Calls GetCurrent on every access; nothing is cached in this class, so methods that need
        /// one consistent object copy it into a local first.
        /// </summary>
        private Pipes.PipeSettings PipeSettings => _pipeSettingsFactory.GetCurrent();

        public PipeRouterService(IWallsRouterJiggerTools wallRouterTools,
                                 IPipeSettingsFactory pipeSettingsFactory,
                                 IHtSettingService htSettingService,
                                 IAcadArxService acadArxService,
                                 IPaperSizeService paperSizeService,
                                 ICaeObjectHighlightService caeObjectHighlightService,
                                 IUgoBaseComponent ugoBaseComponent,
                                 IWoObjectFactory woObjectFactory,
                                 IUgoTypes ugoTypes,
                                 IGeneralEventReactor generalEventReactor,
                                 ICaeObjectHighlightService acadHighlightManager,
                                 Acad.Ifaces.ICaeErrorMessages caeErrorMessages,
                                 IAcadDBSetter acadDBSetter,
                                 IAcadWoLinker acadServicesLinkService,
                                 IWoHLGraphIterator woHLGraphIterator,
                                 IWoFactory acadServicesWoFactory,
                                 IScaledSelectionService acadServicesScaledSelection,
                                 IEngProjectService engProjectService,
                                 IAcadNetFactory netFactory,
                                 ICwCadDocService docService,
                                 IAcadEventChecker eventChecker,
                                 ICwCadSelectionManager cwCadSelectionManager,
                                 IFittingCreatorFactory fittingCreatorFactory,
                                 IMessageBox messageBox, IAcadTraceManager acadTraceManager)
            : base(wallRouterTools,
                   generalEventReactor,
                   woObjectFactory,
                   caeObjectHighlightService,
                   acadDBSetter,
                   acadServicesLinkService,
                   woHLGraphIterator,
                   acadServicesWoFactory,
                   acadServicesScaledSelection,
                   engProjectService,
                   netFactory,
                   docService,
                   eventChecker,
                   cwCadSelectionManager,
                   fittingCreatorFactory,
                   acadTraceManager)
        {
            // Only these two arguments are null-checked here; the others are stored as passed.
            Guard.ThrowIf.Argument.IsNull(messageBox, nameof(messageBox));
            Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));

            _pipeSettingsFactory = pipeSettingsFactory;
            _htSettingService = htSettingService;
            _acadArxService = acadArxService;
            _paperSizeService = paperSizeService;
            _caeObjectHighlightService = caeObjectHighlightService;
            _ugoBaseComponent = ugoBaseComponent;
            _woObjectFactory = woObjectFactory;
            _ugoTypes = ugoTypes;
            _caeErrorMessages = caeErrorMessages;
            _netFactory = netFactory;
            _messageBox = messageBox;
            _woHLGraphIterator = woHLGraphIterator;
            _engProjectService = engProjectService;
            _acadServicesLinkService = acadServicesLinkService;
            _acadServicesScaledSelection = acadServicesScaledSelection;
            _acadServicesWoFactory = acadServicesWoFactory;
        }

        public void AddPipe(ITraceDataSetter dataSetter, bool takeHeightFromObject)
        {
            // The flag is written into the current settings before the page is built from
            // PipeSettings.Update(), and OnInputNextSegmentVertex reads it back for each picked
            // vertex.
            PipeSettings.TakeHeightFromHObject = takeHeightFromObject;
            var floatingWindow = new FloatingPropertyPage(PipeSettings.Update(), _engProjectService);
            ExecuteDrawTrace(dataSetter, Mode.Create, floatingWindow);
        }

        protected override void OnInputNextSegmentVertex(Point3d pickedPoint)
        {
            var pipeSettings = PipeSettings;
            PrevPointInfo.LastUserPickPoint = pickedPoint;
            // Shifts the flags along the polyline: the new segment's start inherits the previous
            // segment's end flag, and its end takes the current setting. E.g. if the setting is
            // false at one pick and true at the next, the second segment gets start false and end
            // true.
            PrevPointInfo.UseObjectStartHeight = PrevPointInfo.UseObjectEndHeight;
            PrevPointInfo.UseObjectEndHeight = pipeSettings.TakeHeightFromHObject;
        }

        protected override void CalculateAdditionalOffset(AcadTrace segment, bool wallRouting)
        {
            // Only TbTrace segments get the extra offset; other AcadTrace kinds are left
            // unchanged.
            if (segment is TbTrace trace)
            {
                CalcOffset3DFromAxis(trace, wallRouting);
            }
        }

        private void CalcOffset3DFromAxis(TbTrace trace, bool wallRouting)
        {
            // Only wall routing of multi-thread pipes adds the shift derived from the 2D layout.
            // E.g. a horizontal layout with tube distance 100, no schema view and an additional
            // offset of 10 gives -50 + 10 = -40. Every other case uses the configured additional
            // offset alone.
            if (wallRouting && PipeSettings.IsMultiThreads)
            {
                trace.Offset3DFromAxis = GetAxis3DFromAxis2DOffset(trace) + PipeSettings.AdditionalRoutingAxis3DOffset;
            }
            else
            {
                trace.Offset3DFromAxis = PipeSettings.AdditionalRoutingAxis3DOffset;
            }

            // Thread offsets are recomputed from the new axis offset before the view is refreshed
            // and the trace saved, so the drawn and stored geometry reflect the value just set.
            trace.UpdateThreads3DOffsets();
            trace.UpdateView();
            trace.Save();
        }

        private double GetAxis3DFromAxis2DOffset(TbTrace trace)
        {
            var paperSize = _paperSizeService;

            // A horizontal twin-tube layout centres the axis between the tubes. With
            // DistanceBetweenTubes 100 the offset starts at -50; other layouts start at 0.
            var offset = trace.TwinTubeLayout == TbLayoutForTwinTubeSystem.Horizontal
                             ? -trace.DistanceBetweenTubes / 2
                             : 0d;
            // Schema visualisation adds the result of GetPaperSize for half the configured
            // on-schema pipe spacing and the trace's paper id; other visualisations add nothing.
            offset += trace.SchemaVisualization == TbSchemaVisualization.Schema
                          ? paperSize.GetPaperSize(_htSettingService.Settings.DistanceBetweenPipesOnSchema / 2,
                                                   trace.AcId.paperId)
                          : 0;
            return offset;
        }

        public void ChangeTube(ITraceDataSetter dataSetter)
        {
            var floatingWindow = new FloatingPropertyPage(PipeSettings.Update(), _engProjectService);
            // Same page setup as AddPipe, but the height flag in the settings is left as it is.
            ExecuteDrawTrace(dataSetter, Mode.Change, floatingWindow);
        }

        protected void ExecuteDrawTrace(ITraceDataSetter dataSetter, Mode mode, FloatingPropertyPage floatingPp)
        {
            // The command does not start when the current document fails the space check. The
            // error is reported and the property page is never shown.
            if (!_acadArxService.isModalSpaceOfCurrentDoc())
            {
                _caeErrorMessages.NotModalSpaceError();
                return;
            }

            // The helper object itself is not kept. Setting its Owner makes the CAD main window
            // the owner of the WPF page before the page is shown.
            new WindowInteropHelper(floatingPp) {Owner = _engProjectService.GetCadWindowHandle()};
            floatingPp.Show();
            // The finally block closes the page even when the routing command throws.
            try
            {
                // A mode value other than the two listed runs no command, but the page is still
                // shown and closed.
                switch (mode)
                {
                    case Mode.Create:
                        RouteTraceCommand(dataSetter, floatingPp);
                        break;
                    case Mode.Change:
                        ChangeTubeCommand(dataSetter, floatingPp);
                        break;
                }
            }
            finally
            {
                floatingPp.Close();
            }
        }

        private void ChangeTubeCommand(ITraceDataSetter dataSetter, FloatingPropertyPage floatingWnd)
        {
            // One net is created for the whole change session and shared by every selection pass.
            var net = _netFactory.NewNet();
            try
            {
                do
                {
                    // The flag is cleared before each pass. The loop runs again only when the flag
                    // is true after RouteTube returns, and in that case SetParamsFromTrace is
                    // called with the setter and the page before the next pass.
                    IsPlanSelection = false;
                    RouteTube(net, dataSetter);
                    if (IsPlanSelection)
                    {
                        SetParamsFromTrace(dataSetter, floatingWnd);
                    }
                }
                while (IsPlanSelection);
            }
            catch (Exception ex)
            {
                // Exceptions from the session are logged and not rethrown, so the caller sees a
                // normal return.
                ExceptionLogger.Log(ex);
            }
            finally
            {
                // Highlights added by RouteTube are cleared however the session ends.
                _caeObjectHighlightService.Reset();
            }
        }

        protected override PointInfo ConnectSegmentWithPreviousPoint(GlobalId nextId, Point3d nextPoint,
                                                                     PointInfo prevPointInfo, IAcadNet net,
                                                                     ITraceDataSetter canalDataSetter,
                                                                     List<GlobalId> nodeIds)
        {
            // Canal data is applied for the next id before the segment is joined to the previous
            // point.
            SetCanal(nextId, net, canalDataSetter);
            return ConnectSegmentWithPrevPointInternal(nextId, nextPoint, prevPointInfo, net, nodeIds, canalDataSetter);
        }

        public override void SetDataToTrace(IAcadNode traceWo, ITraceDataSetter canalDataSetter)
        {
            // The as-cast passes null to the setter when the node is not an ITraceObject.
            // Afterwards the setter's SetLastUsedData is handed to the LastUsedPipeOptions
            // singleton, so the values just applied are recorded as last used.
            canalDataSetter.SetDataToTrace(traceWo as ITraceObject);
            LastUsedPipeOptions.Instance.AddData(canalDataSetter.SetLastUsedData);
        }

        protected override bool NeedFitting(List<AcadTrace> traces, Point3d jointPos)
        {
            // A fitting needs at least two traces meeting at the joint.
            if (traces.Count < 2)
            {
                return false;
            }

            // The first trace is the height reference. If it is not a TbTrace or has no threads,
            // no fitting is placed.
            var trace1 = traces[0] as TbTrace;
            if (trace1 == null || trace1.Threads.Count < 1)
            {
                return false;
            }

            var height1 = trace1.Threads[0].GetHeightByPosition(jointPos);

            // Entries that are not TbTrace are skipped. Any other TbTrace whose first thread
            // differs from the reference height by more than Point3d.Tolerance rules out a
            // fitting. E.g. a reference of 1.0 and another trace at 1.5 give false; 1.0 against
            // 1.0 gives true.
            foreach (var trace in traces)
            {
                var tbTrace = trace as TbTrace;
                if (tbTrace != null && !ReferenceEquals(tbTrace, trace1) &&
                    Math.Abs(tbTrace.Threads[0].GetHeightByPosition(jointPos) - height1) > Point3d.Tolerance)
                {
                    return false;
                }
            }

            return true;
        }

        public override bool NeedVerticalPipe(IEnumerable<AcadTrace> traces, Point3d jointPos)
        {
            // The sequence is reused when it is already a list; otherwise it is turned into a list
            // once so it is not enumerated repeatedly.
            var nodeTraces = traces as IList<AcadTrace> ?? traces.ToList();
            if (nodeTraces.Count < 2)
            {
                return false;
            }

            // Only neighbouring pairs are compared: for traces A, B and C the checks are A-B and
            // B-C, not A-C. The first pair that needs a vertical pipe ends the search.
            for (var i = 0; i < nodeTraces.Count - 1; i++)
            {
                if (NeedVerticalPipe(jointPos, nodeTraces[i], nodeTraces[i + 1]))
                {
                    return true;
                }
            }

            return false; 
        }

        public void TraceRouteTwoObjects(ITraceDataSetter dataSetter)
        {
            // This path does not use ExecuteDrawTrace, so it shows and closes the page itself and
            // resets highlights in the same finally block.
            var floatingWindow = new FloatingPropertyPage(PipeSettings.Update(), _engProjectService);
            try
            {
                new WindowInteropHelper(floatingWindow) {Owner = _engProjectService.GetCadWindowHandle()};
                floatingWindow.Show();
                TraceRouteTwoObjectsCommandT<TbTrace>(dataSetter, floatingWindow);
            }
            finally
            {
                _caeObjectHighlightService.Reset();
                floatingWindow.Close();
            }
        }

        protected override void AfterRouteSetCurrentOption()
        {
        }

        /// <summary>
        /// Returns true when both traces are TbTrace, both are connected at jointPos, and at least
        /// one thread id found on both has a different height at that connection point.
        /// </summary>
        public static bool NeedVerticalPipe(Point3d jointPos, AcadTrace firstTrace, AcadTrace secondTrace)
        {
            if (!(firstTrace is TbTrace trace1) || !(secondTrace is TbTrace trace2))
            {
                return false;
            }

            var cpInd1 = trace1.GetCpIndexByPosition(jointPos);
            var cpInd2 = trace2.GetCpIndexByPosition(jointPos);
            // A negative index means jointPos is not one of the trace's connection points, so no
            // vertical pipe is needed.
            if (cpInd1 < 0 || cpInd2 < 0)
            {
                return false;
            }

            // Heights are keyed by ThreadId; if an id repeats, the last thread's height wins.
            var heights1 = new Dictionary<string, double>();
            foreach (var thread in trace1.Threads)
            {
                heights1[thread.ThreadId] = thread.GetHeightByCpIndex(cpInd1);
            }

            var heights2 = new Dictionary<string, double>();
            foreach (var thread in trace2.Threads)
            {
                heights2[thread.ThreadId] = thread.GetHeightByCpIndex(cpInd2);
            }

            // Only thread ids present on both traces are compared, using exact Equals with no
            // tolerance. E.g. {A:1.0, B:1.3} against {A:1.0, C:2.0} compares only A and returns
            // false.
            foreach (var kv in heights1)
            {
                if (heights2.TryGetValue(kv.Key, out var height) && !kv.Value.Equals(height))
                {
                    return true;
                }
            }

            return false;
        }

        protected override void SetVerticalTrace(IAcadNet net, GlobalId nodeId, List<AcadTrace> traces,
                                                 ITraceDataSetter dataSetter)
        {
            // Only TbTrace members take part. The node must open as AcadJoint and at least two
            // pipe traces must meet there.
            var nodeTraces = traces.OfType<TbTrace>().ToList();
            if (!(net.OpenObject(nodeId) is AcadJoint joint) || nodeTraces.Count < 2)
            {
                return;
            }

            // The vertical pipe is created at the joint's area position with a +Z direction
            // vector. If the factory returns anything other than a TbVerticalPipe, nothing more is
            // done.
            if (!(_woObjectFactory.CreateObject(net, GetVerticalPipeUgo(), typeof (TbVerticalPipe), joint.AreaPosition,
                                                0, new Point3d(0, 0, 1)) is TbVerticalPipe verticalTrace))
            {
                return;
            }

            // The pipe is attached to the node through connection point 0, and the fittings
            // already at that node are then removed. Without a node-type point 0 the user is
            // warned, and the indent handling below still runs.
            if (verticalTrace.GetConnPointList(ConnectionType.ConnNode).Contains(0))
            {
                _acadServicesLinkService.LinkToNode(nodeId, verticalTrace.AcId, 0);
                DeleteFittingsFromNode(net, nodeId);
            }
            else
            {
                _messageBox.Show(PipingCommonLocalizationDictionary.NoCpPointPosition.GetLocalizedString(),
                                 PipingCommonLocalizationDictionary.ConnectionError.GetLocalizedString(),
                                 MessageBoxButton.Ok, MessageBoxImage.Warning);
            }

            // Candidates for indenting are single-tube traces and vertically stacked two-tube
            // traces. Because && binds tighter than ||, the grouping is (two threads and vertical
            // layout) or one thread.
            var traceForIndent =
                nodeTraces.Where(trace => trace.Threads.Count == 2 && (IsVerticalLayoutTrace(trace))
                                          || trace.Threads.Count == 1).ToList();
            // With only one candidate there is nothing to offset against.
            if (traceForIndent.Count > 1)
            {
                // The main trace keeps its position. Each other candidate that clashes with it is
                // shortened and rejoined through an indent segment.
                var mainTrace = FindMainTraceForVerticalTraces(joint.Position, traceForIndent);

                foreach (var curTrace in traceForIndent)
                {
                    if (NeedVerticalTraceWithIndent(joint.AreaPosition, mainTrace, curTrace))
                    {
                        SetVerticalTraceWithIndent(net, joint, mainTrace, curTrace);
                    }
                }
            }

            // Link events are processed and the command closed before the vertical pipe is redrawn
            // and saved.
            _acadServicesLinkService.CheckEvents();
            _acadServicesLinkService.CommandEnded();
            verticalTrace.UpdateView();
            verticalTrace.SaveMe();
        }

        protected override void TrySetDataToVerticalTrace(IAcadVerticalTrace verticalTrace, GlobalId routedTraceId, ITraceDataSetter dataSetter)
        {}

        private bool IsVerticalLayoutTrace(TbTrace trace)
        {
            // Vertical layout means exactly two threads whose first-point heights differ and whose
            // ShiftPoint X values match exactly, so one tube lies above the other.
            return trace.Threads.Count == 2
                   && !trace.Threads[0].FirstPointHeight.Equals(trace.Threads[1].FirstPointHeight)
                   && trace.Threads[0].ShiftPoint.X.Equals(trace.Threads[1].ShiftPoint.X);
        }

        private bool NeedVerticalTraceWithIndent(Point3d jointPos, TbTrace firstTrace, TbTrace secondTrace)
        {
            // A trace never needs an indent against itself or against a trace with no threads.
            if (ReferenceEquals(firstTrace, secondTrace)
                || firstTrace.Threads.Count == 0
                || secondTrace.Threads.Count == 0)
            {
                return false;
            }

            // Pairs of a one-tube and a two-tube trace go to the helper with the one-tube trace
            // first, whatever order they arrived in. Two one-tube traces always come back false
            // from the helper.
            if (firstTrace.Threads.Count == 1)
            {
                return NeedVerticalTraceWithIndentOneTwoTubeConnection(jointPos, firstTrace, secondTrace);
            }

            if (secondTrace.Threads.Count == 1)
            {
                return NeedVerticalTraceWithIndentOneTwoTubeConnection(jointPos, secondTrace, firstTrace);
            }

            // Two two-tube traces are compared only when their threads carry the same ids in the
            // same slots.
            if (firstTrace.Threads[0].ThreadId != secondTrace.Threads[0].ThreadId
                || firstTrace.Threads[1].ThreadId != secondTrace.Threads[1].ThreadId)
            {
                return false;
            }

            var firstCpInd = firstTrace.GetCpIndexByPosition(jointPos);
            var secondCpInd = secondTrace.GetCpIndexByPosition(jointPos);

            // Clash test: the higher of the two slot-0 heights reaches the lower of the two slot-1
            // heights. E.g. first (0, 0.3) and second (0.4, 0.7) give 0.4 >= 0.3, which is true;
            // first (0, 0.3) and second (0.1, 0.4) give 0.1 >= 0.3, which is false.
            var maxHeightFirst = Math.Max(firstTrace.Threads[0].GetHeightByCpIndex(firstCpInd),
                                          secondTrace.Threads[0].GetHeightByCpIndex(secondCpInd));
            var minHeightSecond = Math.Min(firstTrace.Threads[1].GetHeightByCpIndex(firstCpInd),
                                           secondTrace.Threads[1].GetHeightByCpIndex(secondCpInd));
            return maxHeightFirst >= minHeightSecond;
        }

        private bool NeedVerticalTraceWithIndentOneTwoTubeConnection(Point3d jointPos, IThreadContainer oneTube,
                                                                     TbTrace twoTube)
        {
            // Only a vertically stacked two-tube trace can clash with a single tube.
            if (twoTube.Threads.Count == 1 || !IsVerticalLayoutTrace(twoTube))
            {
                return false;
            }

            // When the single tube shares slot 0's id, it clashes if it sits at or above slot 1 of
            // the other trace. Otherwise it clashes if it sits at or below slot 0.
            if (oneTube.Threads[0].ThreadId == twoTube.Threads[0].ThreadId)
            {
                return oneTube.Threads[0].GetHeightByPosition(jointPos) >= twoTube.Threads[1].GetHeightByPosition(jointPos);
            }

            return oneTube.Threads[0].GetHeightByPosition(jointPos) <= twoTube.Threads[0].GetHeightByPosition(jointPos);
        }

        private TbTrace FindMainTraceForVerticalTraces(Point3d jointPos, IReadOnlyCollection<TbTrace> traces)
        {
            // Picks the candidate that the fewest others clash with, counting pairs with curTrace
            // as the second argument. A trace never clashes with itself, so each count is at most
            // traces.Count - 1. The first trace therefore always beats the starting minimum, and
            // the result is non-null for a non-empty collection. On ties the earliest trace wins.
            TbTrace res = null;
            var minCount = traces.Count;
            foreach (var curTrace in traces)
            {
                var count = traces.Count(trace => NeedVerticalTraceWithIndent(jointPos, trace, curTrace));
                if (count < minCount)
                {
                    res = curTrace;
                    minCount = count;
                }
            }

            return res;
        }

        private void SetVerticalTraceWithIndent(IAcadNet net, IAcadJoint joint, TbTrace firstTrace, TbTrace secondTrace)
        {
            // Heights for the indent segment are read from both traces at the joint.
            CalcIndentSegmentHeights(joint.Position, firstTrace, secondTrace, out var height, out var secondHeight);

            var points = secondTrace.GetVertices();
            // Exact point equality with the first vertex decides which end of the second trace
            // touches the joint; otherwise its last vertex is taken as the joint end.
            var isEnd1 = points[0] == joint.Position;
            var lastConnCpIndex = isEnd1 ? 0 : points.Length - 2;
            var connPointToTruncate = isEnd1 ? 0 : points.Length - 1;
            // dist is the length of the end segment that touches the joint.
            var dist = (points[lastConnCpIndex] - points[lastConnCpIndex + 1]).Length();

            // The first trace's minimum tube distance is used unless it is longer than that
            // segment or is zero within 1e-5; in those cases half the segment is used. E.g. for a
            // segment of 2.0, a minimum of 0.5 gives 0.5, while a minimum of 3.0 or 0 gives 1.0.
            var distSegm = firstTrace.MinDistanceBetweenTubes > dist
                           || firstTrace.MinDistanceBetweenTubes.EqualsWithEpsilon(0, 1e-5)
                               ? dist / 2
                               : firstTrace.MinDistanceBetweenTubes;

            // The joint-end vertex is moved towards its neighbouring vertex by distSegm.
            var truncatePoint = CalculateTruncatePoint(points[connPointToTruncate],
                                                       points[
                                                           connPointToTruncate == 0
                                                               ? 1
                                                               : connPointToTruncate - 1],
                                                       distSegm);

            var secondCpInd = secondTrace.GetCpIndexByPosition(joint.Position);

            // The second trace is unlinked from the joint before its end is moved away from it.
            _acadServicesLinkService.UnlinkFromNode(joint.AcId, secondTrace.AcId, secondCpInd);

            // Moves the connector at the joint-end index to the truncate point, through a wrapper
            // that is opened and closed around the edit.
            using (var wrapper = _acadServicesWoFactory.NewWsWoWrapper())
            {
                wrapper.WorkWith(secondTrace.AcId);
                wrapper.Open();
                wrapper.WoConnector[connPointToTruncate] = truncatePoint;
                wrapper.Close();
            }

            // If the indent segment cannot be created, the method returns with the second trace
            // already unlinked and shortened.
            var newTrace = CreateIndentSegment(net, joint, truncatePoint);
            if (newTrace == null)
            {
                return;
            }

            // Orientation is reversed only when the joint was the second trace's last vertex.
            SetParamsFromTrace(secondTrace, newTrace, height, secondHeight, !isEnd1);

            // A second vertical pipe is placed at the truncate point, where the indent segment
            // meets the shortened trace.
            if (!(_woObjectFactory.CreateObject(net, GetVerticalPipeUgo(), typeof (TbVerticalPipe), truncatePoint, 0,
                                                new Point3d(0, 0, 1)) is TbVerticalPipe verTrace))
            {
                return;
            }

            // All linking happens before any save. Both segments are redrawn and saved before link
            // events are checked and the vertical pipe is saved.
            LinkAll(joint, firstTrace, secondTrace, newTrace, truncatePoint, secondCpInd, verTrace);

            newTrace.UpdateView();
            secondTrace.UpdateView();
            newTrace.Save();
            secondTrace.Save();
            _acadServicesLinkService.CheckEvents();
            _acadServicesLinkService.CommandEnded();
            verTrace.UpdateView();
            verTrace.SaveMe();
        }

        private void CalcIndentSegmentHeights(Point3d jointPos, TbTrace firstTrace, TbTrace secondTrace,
                                              out double height, out double secondHeight)
        {
            // secondHeight stays 0 when the second trace is the single-tube one.
            secondHeight = 0;
            var firstCpInd = firstTrace.GetCpIndexByPosition(jointPos);
            var secondCpInd = secondTrace.GetCpIndexByPosition(jointPos);

            // With a single-tube first trace, height comes from the second trace's slot-0 thread
            // if its SystemId matches the single tube, otherwise from slot 1. secondHeight then
            // adds the second trace's tube spacing.
            if (firstTrace.Threads.Count == 1)
            {
                height = firstTrace.Threads[0].SystemId == secondTrace.Threads[0].SystemId
                             ? secondTrace.Threads[0].GetHeightByCpIndex(secondCpInd)
                             : secondTrace.Threads[1].GetHeightByCpIndex(secondCpInd);
                secondHeight = height + secondTrace.DistanceBetweenTubes;
            }
            else if (secondTrace.Threads.Count == 1)
            {
                // With a single-tube second trace, the same SystemId test picks a slot of the
                // first trace.
                height = firstTrace.Threads[0].SystemId == secondTrace.Threads[0].SystemId
                             ? firstTrace.Threads[0].GetHeightByCpIndex(firstCpInd)
                             : firstTrace.Threads[1].GetHeightByCpIndex(firstCpInd);
            }
            else
            {
                // Two two-tube traces span from the lower of the slot-0 heights to the higher of
                // the slot-1 heights. E.g. (0, 0.3) and (0.4, 0.7) give height 0 and secondHeight
                // 0.7.
                height = Math.Min(firstTrace.Threads[0].GetHeightByCpIndex(firstCpInd),
                                  secondTrace.Threads[0].GetHeightByCpIndex(secondCpInd));
                secondHeight = Math.Max(firstTrace.Threads[1].GetHeightByCpIndex(firstCpInd),
                                        secondTrace.Threads[1].GetHeightByCpIndex(secondCpInd));
            }
        }

        private void LinkAll(IJointObject joint, TbTrace firstTrace, TbTrace secondTrace, TbTrace newTrace,
                             Point3d verticalTracePosition, int secondCpInd, TbVerticalPipe verTrace)
        {
            // Connection indices are looked up by position: the new segment's index at the joint
            // and its index at the vertical pipe location.
            var firstCpInd = firstTrace.GetCpIndexByPosition(joint.Position);
            var cpIndNew1 = newTrace.GetCpIndexByPosition(joint.Position);
            var cpIndNew2 = newTrace.GetCpIndexByPosition(verticalTracePosition);

            // The chain becomes first trace, new segment, shortened second trace. secondCpInd was
            // read before the move and still names the moved end.
            LinkSegments(firstTrace.AcId, newTrace.AcId, firstCpInd, cpIndNew1);
            LinkSegments(newTrace.AcId, secondTrace.AcId, cpIndNew2, secondCpInd);

            // The vertical pipe is linked at its point 0 only when a node exists at the second
            // trace's moved end after linking.
            _woHLGraphIterator.GetNode(out var nodeId, secondTrace.AcId, secondCpInd);
            if (!nodeId.IsNull)
            {
                _acadServicesLinkService.LinkToNode(nodeId, verTrace.AcId, 0);
            }
        }

        private TbTrace CreateIndentSegment(IAcadNet net, IJointObject joint, Point3d verticalTracePosition)
        {
            // Returns null when the created object does not open as a TbTrace.
            CreateSegmentByPoints(net, joint.Position, verticalTracePosition, out var newId);
            return net.OpenObject(newId) as TbTrace;
        }

        private void SetParamsFromTrace(TbTrace initialTrace, TbTrace newTrace, double height, double secondHeight,
                                        bool revertOrientation)
        {
            // Parameters are copied from the second trace. Both end heights are then set to the
            // same value so the indent segment is level, and the tube spacing becomes secondHeight
            // - height.
            newTrace.SetFromTrace(initialTrace);
            newTrace.FirstPointHeight = height;
            newTrace.LastPointHeight = height;
            newTrace.DistanceBetweenTubes = secondHeight - height;
            // The segment runs from the joint to the truncate point. That follows the second
            // trace's vertex order when the joint was its first vertex and runs against it when
            // the joint was its last.
            if (revertOrientation)
            {
                newTrace.Orientation = newTrace.Orientation.Reverse();
            }
        }

        private Point3d CalculateTruncatePoint(Point3d firstPoint, Point3d secondPoint, double length)
        {
            // Linear interpolation from firstPoint towards secondPoint by an absolute length. E.g.
            // from (0,0,0) to (4,0,0) with length 1 gives coef 0.25 and the point (1,0,0).
            var coef = length / (firstPoint - secondPoint).Length();

            return new Point3d(firstPoint.X + coef * (secondPoint.X - firstPoint.X),
                               firstPoint.Y + coef * (secondPoint.Y - firstPoint.Y),
                               firstPoint.Z + coef * (secondPoint.Z - firstPoint.Z));
        }

        private WoUgoData GetVerticalPipeUgo()
        {
            // Returns the first entry in UgoList whose element type id matches the vertical pipe's
            // type id, or null when none matches.
            var ugoTypeId = _ugoTypes.GetTypeId(typeof (TbVerticalPipe));
            return _ugoBaseComponent.UgoList.FirstOrDefault(ugo => ugo.UgoElemTypeId == ugoTypeId);
        }

        protected override void SetAngleElement(IAcadNet net, Point3d prevPoint, GlobalId prevId, int cpInd)
        {
            // Only a TbFitting returned by the base step is finished here; any other result
            // returns without further action.
            var node = SetAngleElementBegin(prevPoint, prevId, out var nodeId, cpInd) as TbFitting;
            if (node == null)
            {
                return;
            }

            SetAngleElementEnd(node, nodeId);
            // The fitting is redrawn and its water system recalculated before it is saved.
            node.UpdateView(false);
            node.RecalcWaterSystem();
            node.SaveMe();
        }

        private void RouteTube(IAcadNet net, ITraceDataSetter dataSetter)
        {
            while (true)
            {
                // Each pass prompts for one trace segment; an empty pick ends the loop.
                var id = _acadServicesScaledSelection.SelectWo("\n" + PipingCommonLocalizationDictionary.УкажитеУчастокТрассы.GetLocalizedString());
                if (id.IsNull)
                {
                    break;
                }

                // A selection that does not open as an AcadNode also ends the loop.
                var trace = net.OpenObject(id) as AcadNode;
                if (trace == null)
                {
                    break;
                }

                SetDataToTrace(trace, dataSetter);
                // Only trace objects are highlighted, and the highlights remain until
                // ChangeTubeCommand resets them.
                if (trace is ITraceObject)
                {
                    _caeObjectHighlightService.AddTrueObject(id);
                }
            }
        }

        /// <summary>
        /// In ExecuteDrawTrace, Create runs RouteTraceCommand and Change runs ChangeTubeCommand.
        /// </summary>
        protected enum Mode
        {
            Create,
            Change
        }
    }
}
