/*
 * Builds the bus tree for one master slot socket. It walks from the bus root to each next item and
 * puts a BusSegmentItem between every pair of neighbouring point items under a parent item. A
 * segment's cable route comes from path estimation, a fixed length inside a shell, a shallow
 * depth-limited search over joints and trace segments, or a full Dijkstra search; if none works,
 * the segment is left unrouted. Short-circuit protection devices and star-box hubs open nested
 * branches, and ring topologies add a way back to the start. One segment counter, passed by
 * reference through every call, numbers all segments in the order they are made, and the shared
 * Dijkstra filters are reset before each search.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.ObjectLib.WireCommon.CaeFider.GroupRouter;
using Prisarix.ObjectLib.WireCommon.PathEstimation;
using Prisarix.Acad;
using Prisarix.Common.Nets;
using Prisarix.Data;
using Prisarix.Guard;
using Prisarix.OPS.BusBuilder.FireProofCable;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Enums;
using Prisarix.OPS.Extensions;
using Prisarix.OPS.Interfaces.BusNet;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsDeviceShells.BoxStuff;
using Prisarix.SCS;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.OPS.BusBuilder
{
    /// <summary>
    /// The slave list passed in is emptied as sockets are taken, so a second Build call sees only
    /// the sockets that are still left.
    /// </summary>
    public sealed class OpsBusWayBuilder
    {
        private readonly OpsBusNet _busNet;
        private readonly IOpsSlotSocket _slotSocket;
        /// <summary>
        /// Shared with the caller and changed by this class: GetNextObject removes each socket it
        /// turns into a point item.
        /// </summary>
        private readonly ICollection<IOpsSlotSocket> _slaveSocketList;
        /// <summary>
        /// When false, GetPathSegment returns null at once. RouteWay then makes only unrouted
        /// segments, and RouteWayOld and the ring code add nothing.
        /// </summary>
        private readonly bool _findWays;
        /// <summary>
        /// Used in two ways: as a Dijkstra filter inside _multiDijkstraFilter and as the
        /// per-segment check in IsWayBySegment.
        /// </summary>
        private readonly OpsBusFireProofContainer _fireProofContainer;
        private readonly MultiDijkstraFilter _multiDijkstraFilter;
        /// <summary>
        /// Mutable: its FilterObject is overwritten before every Dijkstra run, so results depend on
        /// the last call that set it.
        /// </summary>
        private readonly WireBlockerDijkstraFilter _wireBlockerDijkstraFilter;


        public OpsBusWayBuilder([System.Diagnostics.CodeAnalysis.NotNull] OpsBusNet busNet, [System.Diagnostics.CodeAnalysis.NotNull] IOpsSlotSocket slotSocket,
                             [System.Diagnostics.CodeAnalysis.NotNull] ICollection<IOpsSlotSocket> slaveSocketList, bool findWays)
        {
            Guard.ThrowIf.Argument.IsNull(slaveSocketList);
            Guard.ThrowIf.Argument.IsNull(slotSocket);
            Guard.ThrowIf.Argument.IsNull(busNet);

            _busNet = busNet;
            _slotSocket = slotSocket;
            _slaveSocketList = slaveSocketList;
            _findWays = findWays;
            _fireProofContainer = new OpsBusFireProofContainer(slotSocket.IsFireProtectSystem);

            // CurrentPort ties the wire-blocker filter to this master socket. The multi filter
            // joins it with the fire-proof container and is used only in fire-proof trace mode.
            _wireBlockerDijkstraFilter = new WireBlockerDijkstraFilter(slotSocket.Net) { CurrentPort = slotSocket };
            _multiDijkstraFilter = new MultiDijkstraFilter(new List<IDijkstraFilter>() { _wireBlockerDijkstraFilter, _fireProofContainer });
        }


        public void Build()
        {
            // Numbers start at 1 and are shared by reference with every routing call, so the
            // trunk, branches, hub outputs and ring form one running sequence.
            var segmentCounter = 1;
            // Train number of the last socket taken from the list. GetNextObject only takes
            // sockets with a higher number.
            var currentNumber = 0;
            // Falls back to "-" when the socket has no control device parent or that device's
            // number is null.
            var controlDeviceName = (_slotSocket.GetParent<IControlDevice>() as IControlDevice)?.ControlDeviceNumber ?? "-";
            // The net's node count decides how deep GetLazyPath searches before it falls back to
            // full Dijkstra.
            var nodeCount = _slotSocket.Net.ModelObjects.NodesCount;
            var useCord = _slotSocket.UsingCord;

            // The root is both the parent and the previous item, so the first segment starts from
            // the root's last child, or from the root when it has no children.
            var byObj = RouteWay(_busNet.RootItem, _busNet.RootItem, ref segmentCounter, controlDeviceName, nodeCount, ref currentNumber, _slaveSocketList, useCord, _slotSocket);

            var linkType = _slotSocket.LinkType;
            // Only one-one and push-push links on a ring slot close the loop from the last reached
            // item back to the root device.
            if ((linkType is OpsLinkTypeEnum.OneOne or OpsLinkTypeEnum.PushPush)
                && _slotSocket.BusSlotType == OpsTrainTopologyTypeEnum.Ring)
            {
                MakeRing(_busNet.RootItem, _busNet.RootItem.MainObject, byObj.MainObject, byObj, ref segmentCounter, controlDeviceName, nodeCount, useCord, _slotSocket);
            }
        }



        /// <summary>
        /// Walks forward from rootItem and appends segment and point pairs to rootItem.Children in
        /// order, for example [seg1, A, seg2, B]. Returns the last point reached, or prevItem when
        /// nothing follows. prevItem only marks the start, so the first segment's FromPoint is
        /// taken from rootItem's children and not from prevItem.
        /// </summary>
        private IPointItem RouteWay(IPointItem rootItem, IPointItem prevItem, ref int segmentCounter, string controlDeviceName, int nodeCount, ref int currentNumber, ICollection<IOpsSlotSocket> slaveSocketList, ScsCord usingCord, IOpsSlotSocket slotSocket)
        {
            var nextObj = GetNextObject(rootItem, ref currentNumber, slaveSocketList, usingCord);
            var prevSocketItem = prevItem;

            while (nextObj != null)
            {
                // A box whose contact group has its own cord switches the cord for this hop and
                // for every later hop of this walk.
                if (prevSocketItem is IBoxPointItem { ContactGroup.UsingCord: not null } boxPoint)
                {
                    usingCord = boxPoint.ContactGroup.UsingCord;
                }

                var busSegmentItem = GetBusSegment(ref segmentCounter, controlDeviceName, nodeCount, slotSocket, prevSocketItem, nextObj, usingCord);
                // A cord with DbId zero or below leaves the segment's wire as it was created.
                if (usingCord.DbId > 0) busSegmentItem.Wire = usingCord;

                // On the first hop prevSocketItem is still prevItem, so the start is rootItem's
                // last child. For a hub output, that child is the BusMainPointItem just added.
                busSegmentItem.FromPoint = ReferenceEquals(prevSocketItem, prevItem) ? rootItem.Children.LastOrDefault() ?? rootItem : prevSocketItem;
                // The segment goes in before its end point, so children alternate between segment
                // and point.
                rootItem.Children.Add(busSegmentItem);
                rootItem.Children.Add(nextObj);
                busSegmentItem.ToPoint = nextObj;

                // Branches hang under the device's point item and are routed before the walk goes
                // past the device.
                if (nextObj.MainObject is IOpsShortCircuitProtectionDevice)
                {
                    RouteWayFromShortCircuitProtectionDevice(ref segmentCounter, controlDeviceName, nodeCount, usingCord, slotSocket, nextObj);
                }

                if (nextObj.MainObject is IOpsStarBoxSlotSocketHub hub)
                {
                    RouteWayFromStarBoxHub(ref segmentCounter, controlDeviceName, nodeCount, usingCord, slotSocket, hub, nextObj, rootItem);
                }

                prevSocketItem = nextObj;
                nextObj = GetNextObject(prevSocketItem, ref currentNumber, slaveSocketList, usingCord);
            }

            return prevSocketItem;
        }



        /// <summary>
        /// Closes the loop. If the root has no BoxPointItem child, or the first one is not united,
        /// one return segment is routed from backDevice to endDevice and ends at a new
        /// BusMainPointItem for backDevice; if that route fails, nothing is added. If the first box
        /// is united, FindReturnWay walks the boxes' return ways starting from endItem.
        /// </summary>
        private void MakeRing(IBusPointItem root, IAcadObject backDevice, IAcadObject endDevice, IPointItem endItem, ref int segmentCounter, string controlDeviceName,
                              int nodeCount, ScsCord usingCord, IOpsSlotSocket masterSlotSocket)
        {
           static bool IsBoxNotUnited(BusBuilder.BoxPointItem box) => box.ContactGroup.BoxCableRouting == OpsBoxCableRoutingEnum.NotUnited;

            if (!(root.Children.FirstOrDefault(child => child is BusBuilder.BoxPointItem) is BusBuilder.BoxPointItem boxPointItem) ||
                IsBoxNotUnited(boxPointItem))
            {
                var busSegmentItem = GetPathSegment(backDevice, endDevice, ref segmentCounter, controlDeviceName, nodeCount, masterSlotSocket, usingCord);
                if (busSegmentItem == null)
                {
                    return;
                }

                // Here the cord is assigned even when its DbId is not positive, unlike in
                // RouteWay.
                busSegmentItem.Wire = usingCord;
                busSegmentItem.FromPoint = root.Children.LastOrDefault() ?? root;
                busSegmentItem.ReturnSegment = true;
                root.Children.Add(busSegmentItem);
                var busMainPointItem = new BusMainPointItem(backDevice);
                root.Children.Add(busMainPointItem);
                busSegmentItem.ToPoint = busMainPointItem;
            }
            else
            {
                FindReturnWay(endItem, root, ref segmentCounter, controlDeviceName, nodeCount, masterSlotSocket, usingCord);
            }
        }



        /// <summary>
        /// Follows the chain of return ways that each box gives and adds segment and point pairs to
        /// rootItem. It stops when a box gives no return way, the current item is not a box, or a
        /// segment cannot be routed. Nothing happens when lastItem is not a BoxPointItem.
        /// </summary>
        private void FindReturnWay(IPointItem lastItem, IPointItem rootItem, ref int segmentCounter, string controlDeviceName, int nodeCount,
                                   IOpsSlotSocket masterSlotSocket, ScsCord usingCord)
        {
            if (lastItem is not BusBuilder.BoxPointItem boxPointItem)
            {
                return;
            }

            var newPointItem = GetReturnWay(boxPointItem, masterSlotSocket);
            var prevPointItem = lastItem;

            while (newPointItem != null)
            {
                var busSegmentItem = GetPathSegment(prevPointItem.MainObject, newPointItem.MainObject, ref segmentCounter, controlDeviceName, nodeCount, masterSlotSocket, usingCord);
                if (busSegmentItem == null) break;

                busSegmentItem.FromPoint = rootItem.Children.LastOrDefault() ?? rootItem;
                rootItem.Children.Add(busSegmentItem);
                rootItem.Children.Add(newPointItem);
                busSegmentItem.ToPoint = newPointItem;

                prevPointItem = newPointItem;
                // A non-box item becomes null after the cast, and GetReturnWay then returns null,
                // which ends the loop.
                newPointItem = GetReturnWay(prevPointItem as IBoxPointItem, masterSlotSocket);
            }
        }



        /// <summary>
        /// Returns null for a null box. The master socket's parent is passed as IOpsDevice, or as
        /// null when it is not one.
        /// </summary>
        private IPointItem GetReturnWay(IBoxPointItem boxItem, IOpsSlotSocket masterSlotSocket) => boxItem?.GetReturnWay(masterSlotSocket.ParentObject as IOpsDevice);



        /// <summary>
        /// Routes each hub output that has slaves as a walk of its own. Consistent-connection
        /// outputs hang under the hub's point item; all other outputs hang under the outer
        /// rootItem. Either way the output first gets a BusMainPointItem, so its first segment
        /// starts there.
        /// </summary>
        private void RouteWayFromStarBoxHub(ref int segmentCounter, string controlDeviceName, int nodeCount, ScsCord usingCord, IOpsSlotSocket slotSocket, IOpsStarBoxSlotSocketHub boxHub, IPointItem nextObj, IPointItem rootItem)
        {
            // ToList takes a snapshot of the outputs before any children are added.
            foreach (var hOut in boxHub.GetChildren<IOpsStarBoxSlotSocketHubOut>().Where(hOut => hOut.SlaveList.Count > 0).ToList())
            {
                // An output's own cord takes priority over the inherited one.
                var usedCord = hOut.UsingCord ?? usingCord;
                var busItem = hOut.HubOutTopology == OpsHubOutTopology.СonsistentConnection ? nextObj : rootItem;
                var busMainPointItem = new BusMainPointItem(hOut);
                busItem.Children.Add(busMainPointItem);

                // The train-number cursor starts again at 0 for each output, because each output
                // has its own slave list.
                var currentNumber = 0;
                // The slave list is copied because GetNextObject removes taken sockets from the
                // list it is given.
                var resultPointItem = RouteWay(busItem, nextObj, ref segmentCounter, controlDeviceName, nodeCount, ref currentNumber, hOut.SlaveSlotSockets.ToList(), usedCord, slotSocket);

                var linkType = slotSocket.LinkType;
                if ((linkType is OpsLinkTypeEnum.OneOne or OpsLinkTypeEnum.PushPush)
                    && slotSocket.BusSlotType == OpsTrainTopologyTypeEnum.Ring
                    && hOut.HubOutTopology == OpsHubOutTopology.Ring)
                {
                    var busRootItem = busItem as Interfaces.BusNet.IBusPointItem;
                    // Throws when the parent is not an IBusPointItem, because MakeRing needs one
                    // as its root.
                    ThrowIf.Variable.IsNull(busRootItem);

                    MakeRing(busRootItem, busMainPointItem.MainObject, resultPointItem.MainObject, resultPointItem, ref segmentCounter, controlDeviceName, nodeCount, usedCord, slotSocket);
                }
            }
        }


        /// <summary>
        /// Creates one numbered BranchPointItem for each master slot of the device, for example
        /// branches 1, 2 and 3 for three slots, and routes each slot's slaves under it with
        /// RouteWayOld. A branch point is added even when its slot has no slaves; it then stays
        /// empty.
        /// </summary>
        private void RouteWayFromShortCircuitProtectionDevice(ref int segmentCounter, string controlDeviceName, int nodeCount, ScsCord usingCord, IOpsSlotSocket slotSocket, IPointItem nextObj)
        {
            var branchCounter = 1;

            foreach (var mSlot in nextObj.MainObject.GetMasterSlotSockets())
            {
                // Uses the slot's cord id if it is a valid reference, otherwise the inherited
                // cord's id. RouteWayOld writes this id onto every segment of the branch.
                var wireId = mSlot.UsingCord.IsValidDbRef() ? mSlot.UsingCord.DbId : usingCord.DbId;
                var branchPointItem = new BranchPointItem(nextObj.MainObject, branchCounter);
                nextObj.Children.Add(branchPointItem);
                RouteWayOld(branchPointItem, nextObj, mSlot.GetSlaveSlotsByNumber(), wireId, ref segmentCounter, controlDeviceName, nodeCount, usingCord, slotSocket);
                branchCounter++;
            }
        }



        /// <summary>
        /// First asks the point item for its successor. The next slave socket is taken from the
        /// list only when the successor is not a contact group, a box item or a bus item. A bus
        /// item from that chain moves currentNumber to its train number, which also moves the list
        /// cursor.
        /// </summary>
        private IPointItem GetNextObject(IPointItem pointItem, ref int currentNumber, ICollection<IOpsSlotSocket> slaveSocketList, ScsCord usingCord)
        {
            var nextObj = pointItem.GetNextObject();

            if (nextObj is IOpsBoxContactGroup opsBoxContactGroup)
            {
                return new BusBuilder.BoxPointItem(opsBoxContactGroup, pointItem.MainObject);
            }

            if (nextObj is IBoxPointItem boxPointItem)
            {
                return boxPointItem;
            }

            if (nextObj is IBusPointItem busPointItem)
            {
                var slotSocket = busPointItem.SlotSocket;
                if (slotSocket != null)
                    currentNumber = slotSocket.TrainNumber;

                return busPointItem;
            }

            foreach (var opsSlotSocket in slaveSocketList)
            {
                // Takes the first socket in list order that has a higher train number, not the
                // lowest such number. With numbers 2, 5, 3 and currentNumber 0, it takes 2, then
                // 5, then nothing, so 3 is left in the list.
                if (opsSlotSocket.TrainNumber <= currentNumber) continue;

                // The method returns right after the removal, so the enumeration never continues
                // over the changed collection.
                slaveSocketList.Remove(opsSlotSocket);
                currentNumber = opsSlotSocket.TrainNumber;
                return new BusBuilder.BusPointItem(opsSlotSocket);
            }

            return null;
        }




        /// <summary>
        /// Never returns null. Radio sockets get an unrouted radio segment with no path search. A
        /// failed search gives an unrouted segment with red text, and that segment still uses up a
        /// number.
        /// </summary>
        private BusSegmentItem GetBusSegment(ref int segmentCounter, string controlDeviceName, int nodeCount, IOpsSlotSocket slotSocket, IPointItem prevSocketItem, IPointItem nextObj, ScsCord usingCord)
        {
            if (slotSocket.ConnectionType == OpsSlotSocketConnectionType.Radio)
            {
                return new BusSegmentItem(slotSocket.Net, segmentCounter++, controlDeviceName) { IsRouted = false, IsRadioChanel = true };
            }

            var segment = GetPathSegment(prevSocketItem.MainObject, nextObj.MainObject, ref segmentCounter, controlDeviceName, nodeCount, slotSocket, usingCord);
            if (segment == null)
            {
                segment = new BusSegmentItem(slotSocket.Net, segmentCounter++, controlDeviceName) { IsRouted = false, TextColor = CwColors.Red };
            }

            return segment;
        }

        /// <summary>
        /// Tries these in order: path estimation, when that trace method is set; a fixed segment
        /// inside the shell, when both ends share one IOpsShell owner; then the bounded search and
        /// the full search between the owners. Returns null when searching is off or when either
        /// end is not an area object.
        /// </summary>
        private BusSegmentItem GetPathSegment(IAcadObject masterObj, IAcadObject slaveObj, ref int segmentCounter, string controlDeviceName, int nodeCount, IOpsSlotSocket slotSocket, ScsCord cord)
        {
            if (!_findWays)
            {
                return null;
            }

            if (masterObj is not IAreaObject masterArea || slaveObj is not IAreaObject slaveArea)
            {
                return null;
            }

            if (OpsBusBuilder.TraceRoutingMethod == TraceRoutingMethodEnum.MethodPathEstimation)
            {
                var busSegmentItem = PathEstimationCalculator.GetEstimatedPathSegment(ref segmentCounter, controlDeviceName, masterArea, slaveArea);
                if (busSegmentItem != null)
                {
                    return busSegmentItem;
                }
            }

            // When both ends are inside one shell, there is no graph search; only the shell's
            // inside cable length is used.
            if (masterObj.MainAcadNodeOwner == slaveObj.MainAcadNodeOwner && masterObj.MainAcadNodeOwner is IOpsShell)
            {
                return GetInternalSegment(masterObj, ref segmentCounter, controlDeviceName);
            }

            // The search runs between the owning node objects, not between the area objects
            // themselves.
            return GetPathSegmentDijkstra(masterObj.MainAcadNodeOwner, slaveObj.MainAcadNodeOwner, ref segmentCounter, controlDeviceName, nodeCount, slotSocket, cord);
        }

        private BusSegmentItem GetInternalSegment(IAcadObject masterObj, ref int segmentCounter, string controlDeviceName)
        {
            var busSegmentItem = new BusSegmentItem(masterObj.Net, segmentCounter++, controlDeviceName);
            // The caller has already checked that this owner is an IOpsShell.
            var opsShell = masterObj.MainAcadNodeOwner as IOpsShell;
            // The length is the shell's inside cable length times 1000, for example 2.5 gives
            // 2500.
            var segment = new TraceSegment(masterObj.Net) { SegmentLength = opsShell.CableLengthInsideShell * 1000 };
            busSegmentItem.Segments.Add(segment);

            return busSegmentItem;
        }

        /// <summary>
        /// The cheap depth-limited search runs first. The full Dijkstra search runs only when that
        /// finds nothing.
        /// </summary>
        private BusSegmentItem GetPathSegmentDijkstra(IAcadObject masterObj, IAcadObject slaveObj, ref int segmentCounter, string controlDeviceName, int nodeCount, IOpsSlotSocket slotSocket, ScsCord cord)
        {
            var lazyPath = GetLazyPath(masterObj, slaveObj, ref segmentCounter, controlDeviceName, nodeCount, cord);
            return lazyPath ?? GetPathSegmentDijkstraInternal(masterObj, slaveObj, ref segmentCounter, controlDeviceName, cord);
        }

        /// <summary>
        /// Tries each joint of the master as a start point. When there is a main contour, the
        /// search with the contour as filter object comes first and a search without it is the
        /// retry. The first joint that reaches the slave gives the result; if no joint does, it
        /// returns null.
        /// </summary>
        private BusSegmentItem GetPathSegmentDijkstraInternal(IAcadObject masterObj, IAcadObject slaveObj, ref int segmentCounter, string controlDeviceName, ScsCord cord)
        {
            IAreaContour masterContour = null;
            if (masterObj is IAreaObject area)
            {
                masterContour = area.AreaContours.FirstOrDefault(curContour => curContour.MainContour);
            }

            foreach (var node in masterObj.Nodes)
            {
                if (node is not IJointObject masterJoint) continue;
                GetPathSegmentDijkstraInternal(masterObj, slaveObj, ref segmentCounter, controlDeviceName, masterContour, masterJoint, out var busSegmentItem, cord);

                if (busSegmentItem == null && masterContour != null)
                    GetPathSegmentDijkstraInternal(masterObj, slaveObj, ref segmentCounter, controlDeviceName, null, masterJoint, out busSegmentItem, cord);

                if (busSegmentItem != null)
                    return busSegmentItem;
            }

            return null;
        }



        /// <summary>
        /// Sets up the shared filters for this run, overwriting the filter object and cord left by
        /// the previous call. Runs one Dijkstra search from masterJoint and takes the way to the
        /// first slave joint that has one. The bridges' segments are kept in way order, each at
        /// most once. The counter moves on only when a way is found.
        /// </summary>
        private void GetPathSegmentDijkstraInternal(IAcadObject masterObj, IAcadObject slaveObj, ref int segmentCounter, string controlDeviceName, IAreaContour contour, IJointObject masterJoint, out BusSegmentItem busSegmentItem, ScsCord cord)
        {
            busSegmentItem = null;

            _wireBlockerDijkstraFilter.FilterObject = contour;
            IDijkstraFilter filter = _wireBlockerDijkstraFilter;
            // In fire-proof mode the multi filter applies both the wire blocker and the fire-proof
            // container.
            if (OpsBusBuilder.IsTraceFireProofMode)
            {
                _fireProofContainer.FilterObject = contour;
                _fireProofContainer.CurrentCord = cord;
                filter = _multiDijkstraFilter;
            }
            var dijkstraResult = masterObj.Net.DijkstraAlgorithm.DoDijkstra(masterJoint, filter);

            foreach (var slaveNode in slaveObj.Nodes)
            {
                if (slaveNode is not IJointObject slaveJoint) continue;
                var dijkstraShortestWay = dijkstraResult.GetWay(slaveJoint);
                if (!dijkstraShortestWay.IsExist()) continue;

                var resultSegment = new BusSegmentItem(masterObj.Net, segmentCounter++, controlDeviceName);
                foreach (var way in dijkstraShortestWay.bridges)
                {
                    var segment = way.Segment as ITraceSegment;
                    if (resultSegment.Segments.Contains(segment)) continue;
                    resultSegment.Segments.Add(segment);
                }

                busSegmentItem = resultSegment;
                return;
            }
        }

        /// <summary>
        /// Searches deeper on bigger nets: depth 3 always, then 5 when there are more than 4000
        /// nodes, then 7 and 9 when there are more than 15000. For example, 5000 nodes tries 3 and
        /// 5, while exactly 4000 tries only 3. Each try gets the counter by value, and the finally
        /// block advances it once on success, so failed tries use no numbers.
        /// </summary>
        private BusSegmentItem GetLazyPath(IAcadObject masterObj, IAcadObject slaveObj, ref int segmentCounter, string controlDeviceName, int nodeCount, ScsCord usingCord)
        {
            var startBusSegmentDepth = 3;
            BusSegmentItem busSegmentItem = null;

            try
            {
                busSegmentItem = GetLazySegmentItem(masterObj, slaveObj, segmentCounter, controlDeviceName, startBusSegmentDepth, usingCord);
                if (busSegmentItem != null)
                {
                    return busSegmentItem;
                }

                if (nodeCount > 4000)
                {
                    startBusSegmentDepth = 5;
                    busSegmentItem = GetLazySegmentItem(masterObj, slaveObj, segmentCounter, controlDeviceName, startBusSegmentDepth, usingCord);
                    if (busSegmentItem != null)
                    {
                        return busSegmentItem;
                    }
                }

                if (nodeCount > 15000)
                {
                    startBusSegmentDepth = 7;
                    busSegmentItem = GetLazySegmentItem(masterObj, slaveObj, segmentCounter, controlDeviceName, startBusSegmentDepth, usingCord);
                    if (busSegmentItem != null)
                    {
                        return busSegmentItem;
                    }

                    startBusSegmentDepth = 9;
                    busSegmentItem = GetLazySegmentItem(masterObj, slaveObj, segmentCounter, controlDeviceName, startBusSegmentDepth, usingCord);
                    if (busSegmentItem != null)
                    {
                        return busSegmentItem;
                    }
                }
            }
            finally
            {
                if (busSegmentItem != null)
                    segmentCounter += 1;
            }

            return null;
        }

        /// <summary>
        /// Starts the recursion from each joint of the master at depth 0. The first joint that
        /// reaches the slave gives the item, numbered with the counter value passed in.
        /// </summary>
        private BusSegmentItem GetLazySegmentItem(IAcadObject masterObj, IAcadObject slaveObj, int segmentCounter, string controlDeviceName, int maxDepth, ScsCord usingCord)
        {
            var busSegmentItem = new BusSegmentItem(masterObj.Net, segmentCounter, controlDeviceName);
            foreach (var node in masterObj.Nodes)
            {
                if (node is not IJointObject joint) continue;

                // Запускаем рекурсивный алгоритм.
                if (FindSlave(busSegmentItem, null, joint, slaveObj, 0, maxDepth, usingCord))
                {
                    // Так как в определении пути он интуитивно получается с конца, то переворачивает сегменты.
                    busSegmentItem.Segments.Reverse();
                    return busSegmentItem;
                }
            }

            return null;
        }



        /// <summary>
        /// Пытается найти slaveObj (ведомое устройство) и определить путь до нее от текущего объекта.
        /// </summary>
        /// <param name="busSeg">Генерируемый сегмент шины.</param>
        /// <param name="prevJoint">Предыдущий взятый узел.</param>    
        /// <param name="joint">Узел, который анализируем.</param>
        /// <param name="slaveObj">Ведомый объект.</param>
        /// <param name="depth">Текущая глубина рекурсии.</param>
        /// <param name="maxDepth">Максимальная глубина рекурсии.</param>
        /// <returns>Истина в том случае, если путь до устройства был найден.</returns>
        private bool FindSlave(BusSegmentItem busSeg, IJointObject prevJoint, IJointObject joint, IAcadObject slaveObj, int depth, int maxDepth, ScsCord usingCord)
        {
            // Не дошли, но решили завершить попытку. Отказ.
            if (depth > maxDepth)
            {
                // Depth counts the segments crossed, so maxDepth 3 allows paths of up to three
                // segments; a joint reached by a fourth segment is rejected here.
                return false;
            }

            // Если устройство найдено, то возвращаем путь истина.
            foreach (var node in joint.Nodes)
            {
                // Trace segments are handled by the loop below; here only the objects attached to
                // the joint are checked.
                if (node is ITraceSegment)
                    continue;

                if (ReferenceEquals(node, slaveObj))
                    return true;
                // Past the start joint, the first attached object decides: the slave ends the
                // search, and anything else ends this branch, so the search does not pass through
                // other objects' joints. At depth 0, non-slave attachments are skipped.
                if (depth != 0)
                    return false;
            }

            // Пытаемся перебрать дальше
            foreach (var segment in joint.Nodes.OfType<ITraceSegment>())
            {
                // In fire-proof trace mode, segments the container rejects for the cord are not
                // crossed.
                if (!IsWayBySegment(usingCord, segment))
                    continue;

                foreach (var nextJoint in segment.Nodes.OfType<IJointObject>())
                {
                    // Skipping the current and previous joint stops an immediate step back; longer
                    // cycles end when maxDepth is reached.
                    if (ReferenceEquals(nextJoint, joint) || ReferenceEquals(nextJoint, prevJoint)) continue;

                    if (FindSlave(busSeg, joint, nextJoint, slaveObj, depth + 1, maxDepth, usingCord))
                    {
                        // Segments are added as the recursion unwinds, slave end first, which is
                        // why GetLazySegmentItem reverses them. A branch that fails adds nothing.
                        busSeg.Segments.Add(segment);
                        return true;
                    }
                }
            }

            // Если ничего не нашли на первом же вызове, то это означает, что объект не имеет ссылку на участок и нужно вернуть отказ.
            return false;
        }

        /// <summary>
        /// Every segment passes outside fire-proof mode or when there is no cord; otherwise the
        /// fire-proof container decides.
        /// </summary>
        private bool IsWayBySegment(ScsCord cord, ITraceSegment segment)
        {
            if (!OpsBusBuilder.IsTraceFireProofMode)
                return true;
            if (cord is null)
                return true;
            return _fireProofContainer.IsWayBySegment(segment, cord);
        }

        /// <summary>
        /// Routes a branch's slave slots in the order given, chaining each from the previous one.
        /// Unlike RouteWay, it has no radio case and no unrouted fallback: the first hop that
        /// cannot be routed ends the branch, and the remaining slaves are left out.
        /// </summary>
        private void RouteWayOld(
            ItemComposite root,
            IPointItem prevSocketItem,
            List<IOpsSlotSocket> slaveSlots,
            int wireId,
            ref int segmentCounter,
            string controlDeviceName,
            int nodeCount,
            ScsCord usingCord,
            IOpsSlotSocket slotSocket)
        {
            var lastIteration = prevSocketItem.MainObject;

            // Without a main object there is no start for the first hop.
            if (lastIteration == null) return;

            foreach (var slaveSlot in slaveSlots)
            {
                var busPointItem = new BusBuilder.BusPointItem(slaveSlot);
                var nextIteration = busPointItem.MainObject;

                var busSegmentItem = GetPathSegment(lastIteration, nextIteration, ref segmentCounter, controlDeviceName, nodeCount, slotSocket, usingCord);
                if (busSegmentItem == null) return;
                // Every segment in the branch gets the wire id the caller chose.
                busSegmentItem.Wire.DbId = wireId;

                // For a new branch point that has no children yet, the first segment starts at the
                // branch point itself.
                busSegmentItem.FromPoint = root.Children.LastOrDefault() ?? root;
                root.Children.Add(busSegmentItem);
                root.Children.Add(busPointItem);
                busSegmentItem.ToPoint = busPointItem;

                // Nested protection devices open sub-branches under the slave's point item. Slots
                // without slaves are skipped here without using a number, so slots with 0, 2 and 1
                // slaves give branches 1 and 2.
                if (nextIteration is IOpsShortCircuitProtectionDevice)
                {
                    var branchCounter = 1;
                    var mSlave = nextIteration.GetMasterSlotSockets();
                    for (var index = 0; index < mSlave.Count; index++)
                    {
                        var mSlot = mSlave[index];
                        var slaveSlots2 = mSlot.GetSlaveSlotsByNumber();
                        if (slaveSlots2.Count == 0)
                        {
                            continue;
                        }

                        var wireId2 = mSlot.UsingCord.IsValidDbRef() ? mSlot.UsingCord.DbId : usingCord.DbId;
                        var branchPointItem = new BranchPointItem(nextIteration, branchCounter);
                        busPointItem.Children.Add(branchPointItem);
                        RouteWayOld(branchPointItem, busPointItem, slaveSlots2, wireId2, ref segmentCounter, controlDeviceName, nodeCount, usingCord, slotSocket);
                        branchCounter++;
                    }
                }

                // The next hop starts from this slave's object, even after its sub-branches have
                // been routed.
                lastIteration = nextIteration;
            }
        }
    }
}
