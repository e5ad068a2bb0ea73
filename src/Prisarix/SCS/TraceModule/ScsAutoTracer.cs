/*
 * Routes SCS cables through the trace network with a shortest-path search. For each port it
 * records the cable length, the posts its route passes and the cables laid into wire trace
 * segments. The public service creates a new helper for every call, so the shell, joint and port
 * lists and the Dijkstra graph are rebuilt from the given net each time. AutoTrace resets port
 * lengths and SCS fill data, then traces each shell either by Dijkstra from the shell's joints or
 * by estimated path length, depending on the static TraceRoutingMethod; after that it fills canals
 * and saves modified objects. GetPostWires only finds each port's route to its master's owner and
 * stores the posts on the port.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;
using static Prisarix.Acad.AreaObjectExtensions;
using Prisarix.Common.Nets;
using Prisarix.ObjectLib.WireCommon;
using Prisarix.ObjectLib.WireCommon.BuildingModel;
using Prisarix.ObjectLib.WireCommon.ObjectMount;
using Prisarix.ObjectLib.WireCommon.PathEstimation;
using Prisarix.Studio;
using Prisarix.Utils;
using static Prisarix.Utils.Cursors;

namespace Prisarix.SCS.TraceModule;

/// <summary>
/// Сервис автомаршрутизации СКС
/// </summary>
[Component]
public sealed class ScsAutoTracer : IScsAutoTracer
{
    private readonly ICursor _cursor;

    private readonly IScsValueSettingService _scsValueSettingService;

    private readonly IScsCanalFillerService _scsCanalFillerService;

    private readonly IAcadNetService _netService;

    public ScsAutoTracer(
        IScsValueSettingService scsValueSettingService,
        IScsCanalFillerService scsCanalFillerService,
        IAcadNetService netService,
        ICursor cursor)
    {
        Guard.ThrowIf.Argument.IsNull(cursor, nameof(cursor));
        Guard.ThrowIf.Argument.IsNull(scsValueSettingService, nameof(scsValueSettingService));
        Guard.ThrowIf.Argument.IsNull(scsCanalFillerService, nameof(scsCanalFillerService));
        Guard.ThrowIf.Argument.IsNull(netService, nameof(netService));

        _scsValueSettingService = scsValueSettingService;
        _scsCanalFillerService = scsCanalFillerService;
        _netService = netService;
        _cursor = cursor;
    }

    /// <summary>
    /// Способ трассировки
    /// </summary>
    public static TraceRoutingMethodEnum TraceRoutingMethod { get; set; } =
        TraceRoutingMethodEnum.ByOrderingPoint;

    /// <summary>
    /// Each call builds a new helper, so no port or joint list survives from a previous call.
    /// </summary>
    public List<IScsPort> GetPostWires(IAcadNet net)
    {
        var helper = new ScsAutoTracerHelper(_scsValueSettingService, _scsCanalFillerService, _netService, _cursor);
        return helper.GetPostWires(net);
    }


    public void AutoTrace(IAcadNet net)
    {
        var helper = new ScsAutoTracerHelper(_scsValueSettingService, _scsCanalFillerService, _netService, _cursor);
        helper.AutoTrace(net);
    }


    /// <summary>
    /// Holds the state of a single run: the joint list used to initialise Dijkstra, plus the shells
    /// and ports collected from the net.
    /// </summary>
    private sealed class ScsAutoTracerHelper
    {
        private readonly IScsValueSettingService _scsValueSettingService;
        private readonly IScsCanalFillerService _scsCanalFillerService;
        private readonly IAcadNetService _netService;
        private readonly ICursor _cursor;

        private readonly List<IDijkstraJoint> _jointObjList = new();
        private readonly List<IAcadObject> _shellList = new();

        private readonly List<IScsPort> _portList = new();
        private readonly DijkstraAlgorithm _algorithm = new();

        public ScsAutoTracerHelper(
            IScsValueSettingService scsValueSettingService,
            IScsCanalFillerService scsCanalFillerService,
            IAcadNetService netService,
            ICursor cursor)
        {
            Guard.ThrowIf.Argument.IsNull(scsValueSettingService, nameof(scsValueSettingService));
            Guard.ThrowIf.Argument.IsNull(scsCanalFillerService, nameof(scsCanalFillerService));
            Guard.ThrowIf.Argument.IsNull(netService, nameof(netService));
            Guard.ThrowIf.Argument.IsNull(cursor, nameof(cursor));

            _scsValueSettingService = scsValueSettingService;
            _scsCanalFillerService = scsCanalFillerService;
            _netService = netService;
            _cursor = cursor;
        }

        /// <summary>
        /// The wait cursor is restored when the using block ends, even if a step throws. LoadNet
        /// must come before Init because Init takes the joint list that LoadNet fills.
        /// </summary>
        public void AutoTrace(IAcadNet net)
        {
            using (_cursor.SetCursor(Wait))
            {
                LoadNet(net);
                _algorithm.Init(_jointObjList);

                foreach (var shell in _shellList)
                {
                    ProcessCmShell(shell);
                }

                // Canal filling and saving run once, after every shell has been traced.
                _scsCanalFillerService.FillCanals(net);
                net.ModelObjects.SaveMeModifiedObjects();
            }
        }

        /// <summary>
        /// Проходит по этажам и трассирует их
        /// </summary>
        private void ProcessCmShell(IAcadObject shell)
        {
            // The contour stays null when the shell is not an area object, which is the same value
            // the fallback searches pass.
            IAreaContour? contour = null;
            if (shell is IAreaObject areaObject)
            {
                contour = areaObject.GetContour<ScsFloorContour>();
            }

            // Shortest-path routing runs from each shell joint known to the graph, and each port is
            // traced from the first of them that reaches it; any other method falls back to
            // estimated lengths.
            if (TraceRoutingMethod == TraceRoutingMethodEnum.ByOrderingPoint)
            {
                // This set is shared by all joints of the shell, so a port reached from an earlier
                // joint is skipped for later ones. Only joints the algorithm knows are used as
                // start points.
                var tracedPorts = new HashSet<IScsPort>();
                foreach (var shellJoint in shell.Nodes.OfType<IJointObject>())
                {
                    if (_algorithm.IsJoint(shellJoint))
                    {
                        ProcessCmShellInternal(shell, contour, shellJoint, tracedPorts);
                    }
                }
            }
            else
            {
                ProcessCmShellEstimate(shell);
            }
        }

        /// <summary>
        /// This path is used when the routing method is not ByOrderingPoint. The length is the
        /// estimated path length scaled by the reserve percentage: a 50 segment with a reserve of
        /// 20 gives 50 × 1.2 = 60. Both the shell and the port's main owner are cast to
        /// IAreaObject, which throws if either is not one. When no segment is found, the port keeps
        /// the -1 set in LoadNet.
        /// </summary>
        private void ProcessCmShellEstimate(IAcadObject shell)
        {
            foreach (IScsPort port in _portList)
            {
                if (IsPortConnectedToShell(port, shell))
                {
                    var panel = port.MainAcadNodeOwner;
                    var usedGateWayCount = 0;
                    var pathSegment = PathEstimationCalculator.GetEstimatedPathSegment(ref usedGateWayCount,
                        shell.TitleName, (IAreaObject)shell, (IAreaObject)panel);
                    if (pathSegment != null)
                    {
                        port.CabelLength =
                            pathSegment.Length * (1 + _scsValueSettingService.ReserveForEstMethod / 100);
                    }
                }
            }
        }


        /// <summary>
        /// One Dijkstra run from the shell joint serves all ports of the shell. When a port can't
        /// be reached inside the floor contour, the search is repeated without a contour. That
        /// unrestricted result then replaces the first one for the rest of the loop.
        /// </summary>
        private void ProcessCmShellInternal(IAcadObject shell, IAreaContour? contour, IDijkstraJoint shellJoint,
            HashSet<IScsPort> tracedPorts)
        {
            // Пройдемся по всем розеткам, находящимся в текущем этаже
            var algDijkstraResult = _algorithm.DoDijkstra(shellJoint, contour);
            foreach (IScsPort port in this._portList)
            {
                if (!tracedPorts.Contains(port) && IsPortConnectedToShell(port, shell))
                {
                    // Принять решение
                    var traced = TraceToPort(algDijkstraResult, port);
                    if (!traced && contour != null)
                    {
                        algDijkstraResult = _algorithm.DoDijkstra(shellJoint, null);
                        traced = TraceToPort(algDijkstraResult, port);
                    }

                    if (traced)
                        tracedPorts.Add(port);
                }
            }
        }

        /// <summary>
        /// Tries the joints of the port's main owner in order and uses the first one the search
        /// result reaches. On success it stores the posts, sums the length, appends cables and
        /// marks the port modified. On failure nothing on the port changes, so its length stays -1.
        /// </summary>
        private bool TraceToPort(DijkstraResult dijResult, IScsPort slavePort)
        {
            foreach (IJointObject jntObj in slavePort.MainAcadNodeOwner.Nodes.OfType<IJointObject>())
            {
                var way = dijResult.GetWay(jntObj);
                // Если к первой точке облегания-привязки маршрут невозможно проложить, то создаем маршрут до 2-й 
                if (!way.IsExist())
                {
                    continue;
                }

                AddDataToPosts(way, slavePort);
                var length = GetLength(way);
                slavePort.CabelLength = length;
                RouteCordWay(way, slavePort);
                slavePort.Modify();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Проложить витую пару в лоток
        /// </summary>
        /// <param name="way"></param>
        /// <param name="slavePort"></param>
        private void RouteCordWay(in DijkstraShotestWay way, IScsPort slavePort)
        {
            // Only bridges whose segment's real trace is an SCS wire trace segment receive cables,
            // and only cords of type ScsCord are laid. Entries are tagged ScsEquipment and
            // Internal, the same pair LoadNet clears, so a rerun replaces them rather than adding
            // to them.
            foreach (var traceBridge in way.bridges)
            {
                var traceSegment = traceBridge.Segment as ITraceSegment;
                if (traceSegment?.RealTrace is not IScsWireTraceSegment trace)
                {
                    continue;
                }

                foreach (var cabelData in slavePort.UsingCords)
                {
                    if (cabelData.UsingCord is not ScsCord cable)
                    {
                        continue;
                    }

                    var settings = new CableSettings
                    {
                        AppType = ApplicationTypeEnum.ScsEquipment,
                        ConType = CableTypeEnum.Internal,
                        SegId = traceSegment.SegmentId,
                        MasterId = default(GlobalId),
                        OutId = default(GlobalId),
                        Cable = cable.Db,
                        CableCount = cabelData.CabelCount
                    };
                    trace.AppendCable(settings);
                }
            }
        }

        /// <summary>
        /// Sums the lengths of the trace segments along the way; bridges whose segment is not an
        /// ITraceSegment add nothing. For example, segments of 3000 and 1500 give 4500.
        /// </summary>
        private static double GetLength(in DijkstraShotestWay way)
        {
            return way.bridges.Select(traceBridge => traceBridge.Segment).OfType<ITraceSegment>()
                .Sum(trace => trace.Length);
        }


        /// <summary>
        /// A port belongs to a shell only when its master's MainOwner is that very shell. A port
        /// with no master never belongs to any shell.
        /// </summary>
        private bool IsPortConnectedToShell(IScsPort port, IAcadObject shell)
        {
            var master = port.Master;
            if (master is null)
            {
                return false;
            }

            if (master.MainOwner == shell)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// One node can land in several lists. Setting CabelLength to -1 marks every port as
        /// untraced until a later step writes a length. The fill list and the SCS internal cables
        /// are cleared on every segment, so routing starts from empty.
        /// </summary>
        private void LoadNet(IAcadNet origNet)
        {
            this._shellList.Clear();
            this._jointObjList.Clear();
            this._portList.Clear();

            foreach (var node in origNet.Nodes)
            {
                if (node is IScsShell shell)
                {
                    _shellList.Add(shell);
                }

                if (node is IJointObject jnt)
                {
                    _jointObjList.Add(jnt);
                }

                if (node is IScsPort port)
                {
                    port.CabelLength = -1;
                    _portList.Add(port);
                }

                (node as ITraceSegment)?.Content<WireTraceSegmentData>().ClearScsFillList();
                (node as IScsWireTraceSegment)?.Clear(ApplicationTypeEnum.ScsEquipment, CableTypeEnum.Internal);
            }
        }


        /// <summary>
        /// Unlike AutoTrace, this neither resets port lengths nor clears fills, and it returns the
        /// helper's own port list.
        /// </summary>
        public List<IScsPort> GetPostWires(IAcadNet net)
        {
            using (_cursor.SetCursor(Wait))
            {
                CollectData(net);
                _algorithm.Init(_jointObjList);

                foreach (IScsPort port in _portList)
                {
                    ProcessPort(port);
                }
            }

            return _portList;
        }


        /// <summary>
        /// Searches from the joint of the port's owner to the joint of its master's owner. It stops
        /// silently when the port has no master or either joint is missing, and ports skipped this
        /// way keep their previous PostsWay.
        /// </summary>
        private void ProcessPort(IScsPort port)
        {
            var master = ((IAcadMasterSlaveObject)port)?.Master;
            if (master is null)
            {
                return;
            }

            var panel = master.MainOwner;
            var portJoint = _netService.GetMainObjectJoint(((IAcadObject)port).MainOwner);
            // мы знаем, какой этаж мы обрабатываем
            if (portJoint is null)
            {
                return;
            }

            var masterJoint = _netService.GetMainObjectJoint(panel);
            if (masterJoint is null)
            {
                return;
            }

            IAreaContour? contour = null;
            if (((IAcadObject)port).MainOwner is IAreaObject areaObject)
            {
                contour = areaObject.GetContour<ScsFloorContour>();
            }

            var way = FindWayFromPortToMaster(contour, portJoint, masterJoint);
            //если не нашли определенный путь, поищем тогда его в другом контуре
            if (!way.IsExist() && contour is not null)
            {
                way = FindWayFromPortToMaster(null, portJoint, masterJoint);
            }

            AddDataToPosts(way, port);
        }

        private DijkstraShotestWay FindWayFromPortToMaster(IAreaContour? contour, IDijkstraJoint portJoint,
            IDijkstraJoint masterJoint)
        {
            return _algorithm.DoDijkstra(portJoint, contour).GetWay(masterJoint);
        }

        /// <summary>
        /// Posts are collected in bridge order, then reversed before they replace the port's
        /// PostsWay: bridges leading to posts A, B, C leave PostsWay as C, B, A. Bridges with no
        /// post are skipped.
        /// </summary>
        private void AddDataToPosts(in DijkstraShotestWay way, IScsPort port)
        {
            List<IWcPostObject> posts = new();
            foreach (var traceBridge in way.bridges)
            {
                var post = (traceBridge.Segment as ITraceSegment)?.RealTrace as IWcPostObject;
                if (post != null)
                {
                    posts.Add(post);
                }
            }

            var postsArr = posts.ToArray();
            Array.Reverse(postsArr);
            port.PostsWay.Clear();
            foreach (IWcPostObject post in postsArr)
            {
                port.PostsWay.Add(post);
            }
        }


        /// <summary>
        /// Collects only joints and ports, without touching shells, port lengths or segment fills.
        /// </summary>
        private void CollectData(IAcadNet origNet)
        {
            this._jointObjList.Clear();
            this._portList.Clear();

            foreach (var node in origNet.Nodes)
            {
                if (node is IJointObject jnt)
                {
                    _jointObjList.Add(jnt);
                }

                if (node is IScsPort port)
                {
                    _portList.Add(port);
                }
            }
        }
    }
}
