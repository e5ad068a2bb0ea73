/*
 * Lays out the bus route for an OPS slot socket, records it on the canals it passes, and later
 * counts cable usage on each trace segment. Build runs InnerBuild, which collects the slave
 * sockets and their cable unions, lets OpsBusWayBuilder lay the way, gives the first box's cord to
 * the leading segments, clears the static RoutedList and the routed flags, and hands the tree to
 * WireRouter. SavePath then adds a group segment for the socket to each canal along the route.
 * DoWireCalc walks the master devices' slot sockets, gathers shared per-segment records, and
 * appends them as cables before filling canals and saving. Clear removes the group segments that
 * belong to slot sockets or to no group.
 */
using System.Collections.Generic;
using System.Linq;
using Guard;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.Common.Nets;
using Prisarix.Data;
using Prisarix.ObjectLib.WireCommon.PathEstimation;
using Prisarix.ObjectLib.WireCommon.Traces.Wire;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Extensions;
using Prisarix.OPS.Interfaces.BusNet;
using Prisarix.OPS.Interfaces.CableUnion;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsDeviceShells.BoxStuff;
using Prisarix.OPS.Interfaces.Services;
using Prisarix.SCS;
using Prisarix.Studio;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.OPS.BusBuilder
{
    /// <summary>
    /// Построитель магистрали ОПЗ
    /// </summary>
    [Component]
    public sealed class OpsBusBuilder : IOpsBusBuilder
    {
        /// <summary>
        /// Canal filler that DoWireCalc calls only after every cable record has been appended to
        /// the trace segments.
        /// </summary>
        private readonly IScsCanalFillerService _scsCanalFillerService;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="scsCanalFillerService">Заполнитель кабелей</param>
        public OpsBusBuilder(IScsCanalFillerService scsCanalFillerService)
        {
            ThrowIf.Argument.IsNull(scsCanalFillerService, nameof(scsCanalFillerService));
            _scsCanalFillerService = scsCanalFillerService;
        }

        /// <inheritdoc/>
        public void DoWireCalc(IAcadNet net)
        {
            // Only master bus devices start the calculation; every other node is ignored.
            List<IBusDevice> listBuss = new List<IBusDevice>();

            foreach (INode node in net.Nodes)
            {
                IBusDevice bus = node as IBusDevice;
                if (bus != null && bus.IsMasterDevice)
                    listBuss.Add(bus);
            }

            // These collections are shared by all sockets, so one trace segment gathers the
            // records of every slot and cord that passes through it, and a cable union reached
            // from several segments or sockets is counted only once.
            IDictionary<ITraceSegment, List<SlotRecord>> traceDic =
                new Dictionary<ITraceSegment, List<SlotRecord>>();
            SortedDictionary<int, double> wireLengths = new SortedDictionary<int, double>();
            HashSet<ICableUnion> processedCableUnions = new HashSet<ICableUnion>();
            foreach (var bus in listBuss)
            {
                // Records from all master sockets build up in the same dictionaries before any
                // cable is appended.
                foreach (var slot in bus.GetMasterSlotSockets())
                {
                    CollectWireData(slot, traceDic, wireLengths, processedCableUnions);
                }
            }

            // Cables are appended only once collection is complete, so each record's Count covers
            // every pass over that segment; canal filling and saving depend on this appended data.
            CalculateSums(traceDic);
            _scsCanalFillerService.FillCanals(net);
            net.ModelObjects.SaveMeModifiedObjects();
        }

        /// <inheritdoc/>
        public void Clear(IAcadNet net)
        {
            ThrowIf.Argument.IsNull(net, nameof(net));
            // Deletes the group segments with no group or a slot-socket group, which are the kind
            // SavePath creates, and leaves segments of other groups in place; ToList takes a
            // snapshot before anything is deleted.
            Enumerable.OfType<ElGroupSegment>(net.Nodes).Where(
                seg => seg.Group is null || seg.Group is IOpsSlotSocket).ToList().ForEach(grSeg => grSeg.Delete());
        }

        /// <inheritdoc />
        public IOpsBusNet Build(IOpsSlotSocket slotSocket, bool findWays)
        {
            // The net is built first and its path is then written to the canals; the net is
            // returned even when there were no slaves to route.
            IOpsBusNet busNet = InnerBuild(slotSocket, findWays);

            SavePath(busNet, slotSocket);
            return busNet;
        }

        /// <summary>
        /// Sets IsRouted to false on the box links of the root socket and of the root's direct
        /// children. Control devices are reset under each of their slot sockets, boxes under each
        /// contact group, and other devices directly. Nested children of boxes are not visited.
        /// </summary>
        private void ResetBoxLinks(IOpsBusNet busNet)
        {
            IBusPointItem point = (IBusPointItem)busNet.RootItem;

            foreach (var link in point.SlotSocket.GetChildren<IOpsBoxLink>())
            {
                link.IsRouted = false;
            }
            var rootItem = busNet.RootItem;

            foreach (var item in rootItem.Children)
            {
                PointItem pointItem = item as PointItem;
                if (pointItem is null)
                    continue;

                if (pointItem.MainObject is IControlDevice)
                {
                    foreach (var slot in pointItem.MainObject.GetChildren<IOpsSlotSocket>())
                    {
                        foreach (var link in slot.GetChildren<IOpsBoxLink>().ToList())
                        {
                            link.IsRouted = false;
                        }
                    }
                    continue;
                }

                if (pointItem.MainObject is IOpsBox boxDevice)
                {
                    foreach (var contact in boxDevice.GetChildren<IOpsBoxContactGroup>().ToList())
                    {
                        foreach (var link in contact.GetChildren<IOpsBoxLink>().ToList())
                        {
                            link.IsRouted = false;
                        }
                    }
                    continue;
                }

                foreach (var link in pointItem.MainObject.GetChildren<IOpsBoxLink>())
                {
                    link.IsRouted = false;
                }
            }
        }

        /// <summary>
        /// Gives the first box's cord to the bus segments that come before the first BoxPointItem
        /// among root's children. For example, with children [segA, segB, box, segC], only segA and
        /// segB get the cord. Nothing changes when there is no box or its cord is not a valid db
        /// reference.
        /// </summary>
        private void RoutCable(IPointItem root)
        {
            ScsCord wire = GetFirstWire((IBusMainPointItem)root);

            if (wire is null)
                return;

            foreach (var item in root.Children)
            {
                if (item is BoxPointItem)
                {
                    return;
                }

                if (item is BusSegmentItem segment)
                    segment.Wire = wire;
            }
        }

        private ScsCord GetFirstWire(IBusMainPointItem root)
        {
            // Only the first BoxPointItem child is checked; later boxes are never used to find a
            // cord.
            BoxPointItem boxPointItem = root.Children.FirstOrDefault(child => child is BoxPointItem) as BoxPointItem;

            if (boxPointItem is not null && boxPointItem.ContactGroup.UsingCord.IsValidDbRef())
                return boxPointItem.ContactGroup.UsingCord;

            return null;
        }

        /// <summary>
        /// Сохранить трассу
        /// </summary>
        private void SavePath(IOpsBusNet net, IOpsSlotSocket slotSocket)
        {
            IPointItem root = net.RootItem;

            // Recursion goes down only through BoxPointItem children; bus segment items are never
            // descended into.
            SavePathInternal(root.Children, slotSocket);
        }

        private void SavePathInternal(IEnumerable<IItem> children, IOpsSlotSocket slotSocket)
        {
            foreach (var item in children)
            {
                BusSegmentItem segment = item as BusSegmentItem;
                if (segment is not null)
                {
                    foreach (var traceSegment in segment.Segments)
                    {
                        // Only segments whose real trace is an ScsTrace with an ScsCanal child are
                        // recorded; the rest are skipped without notice.
                        ScsTrace trace = traceSegment.RealTrace as ScsTrace;
                        ScsCanal scsCanal = trace?.GetChild<ScsCanal>();
                        if (scsCanal is not null)
                        {
                            //Если уже есть дочерний сегмент трассы для данного магистрального сокета,
                            //то не сохранять его, иначе сохранить.
                            var groupSegment =
                                scsCanal.GetChildren<ElGroupSegment>().Any(
                                    elGroupSegment => elGroupSegment.Group == slotSocket);

                            if (!groupSegment)
                            {
                                // Both the object reference and GroupId are set before the save,
                                // so the new segment points to this socket in both ways.
                                ElGroupSegment grSeg = AddGroupSegment(scsCanal);
                                grSeg.GroupRef.RefObject = slotSocket;
                                grSeg.GroupId = slotSocket.AcId;
                                grSeg.Save();
                            }
                        }
                    }

                    continue;
                }

                BoxPointItem box = item as BoxPointItem;
                if (box is not null)
                {
                    SavePathInternal(box.Children, slotSocket);
                }
            }
        }

        /// <summary>
        /// Добавить групповой сегмент к указанному каналу
        /// </summary>
        /// <returns>Групповой сегмент</returns>
        private ElGroupSegment AddGroupSegment(IAcadObject canal)
        {
            // The segment is created on the canal's own paper by its net's object factory; the
            // direct cast to INetObject throws if the canal does not implement it.
            ElGroupSegment groupSeg =
                ((INetObject)canal).Net.ObjectFactory.CreateDo(typeof(ElGroupSegment), canal.AcId.paperId) as ElGroupSegment;
            ThrowIf.Variable.IsNull(groupSeg, nameof(groupSeg));
            canal.AddChild(groupSeg); //Групповой сегмент трассы (канала) для основного сокета ОПЗ
            return groupSeg;
        }

        private IOpsBusNet InnerBuild(IOpsSlotSocket slotSocket, bool findWays)
        {
            // Cable unions are gathered from the full slave list, before hub-mastered sockets are
            // filtered out below.
            List<IOpsSlotSocket> idlist = slotSocket.GetSlaveSlotsByNumber();

            OpsBusNetCableUnions cableUnions = new OpsBusNetCableUnions(slotSocket, idlist);

            OpsBusNet busNet = new OpsBusNet(new BusMainPointItem(slotSocket));

            // Slaves whose star-box hub-in child already has a master are left out. If none
            // remain, a root-only net is returned and no routing or link reset happens.
            idlist = idlist.Where(s => s.GetChild<IOpsStarBoxSlotSocketHubIn>()?.Master is null).ToList();

            if (idlist.Count == 0)
            {
                return busNet;
            }

            var wayBuilder = new OpsBusWayBuilder(busNet, slotSocket, idlist, findWays);

            // The order matters: way building, cord assignment, clearing RoutedList, resetting
            // links, and only then wire routing over the cable unions.
            wayBuilder.Build();

            RoutCable(busNet.RootItem);

            // RoutedList is static and shared by all builds; it is emptied after the way is built
            // and before the wires are routed.
            BoxPointItem.RoutedList.Clear();

            ResetBoxLinks(busNet);

            WireRouter wireRouter = new WireRouter();

            wireRouter.RouteWire(busNet.RootItem, cableUnions);

            return busNet;
        }

        private void CollectWireData(
            IOpsSlotSocket slot,
            IDictionary<ITraceSegment, List<SlotRecord>> traceDic,
            IDictionary<int, double> wireLengths,
            ICollection<ICableUnion> processedCableUnions)
        {
            // The socket's CableLength becomes the sum over all of its bus segments, and segments
            // that CollectWires skips add zero.
            OpsBusNet busNet = slot.BusNet as OpsBusNet;
            double lengthSum = 0;
            foreach (var segment in busNet.RootItem.BusSegments)
            {
                lengthSum += CollectWires(segment, traceDic, wireLengths, slot, processedCableUnions);
            }

            slot.CableLength = lengthSum;
            slot.Modify();
        }

        private double CollectWires(
            BusSegmentItem segItem,
            IDictionary<ITraceSegment, List<SlotRecord>> traceDic,
            IDictionary<int, double> wireLengths,
            IOpsSlotSocket slot,
            ICollection<ICableUnion> processedCableUnions)
        {
            double sum = 0;
            // A segment that is excluded from accounting, or has no cord, adds no length and no
            // records.
            if (!segItem.TakeIntoAccount)
                return sum;

            if (segItem.Wire.IsEmptyDbRef())
                return sum;

            // The marking is applied for this slot even when the union was already processed, but
            // the union's length is counted only by the first segment to reach it during this
            // DoWireCalc call.
            if (segItem.CableUnion != null)
            {
                segItem.GetMarking(slot);
                if (processedCableUnions.Contains(segItem.CableUnion))
                    return sum;
                processedCableUnions.Add(segItem.CableUnion);
            }

            ScsCord cord = segItem.Wire;
            double lsum = 0;
            foreach (var seg in segItem.Segments)
            {
                List<SlotRecord> segDataList;
                if (!traceDic.TryGetValue(seg, out segDataList))
                {
                    segDataList = new List<SlotRecord>();
                    traceDic.Add(seg, segDataList);
                }

                ThrowIf.Variable.IsNull(segDataList, nameof(segDataList));

                // Looks for an existing record with the same slot and cord DbId. Fire-protection
                // sockets never reuse a match, so each of their passes adds a new record with
                // Count 1.
                bool exist = false;
                SlotRecord innerPair = null;
                foreach (SlotRecord pair in segDataList)
                {
                    if (pair.Slot == slot && pair.Cord.DbId == segItem.Wire.DbId)
                    {
                        if (slot.IsFireProtectSystem)
                        {
                            break;
                        }

                        innerPair = pair;
                        exist = true;
                        break;
                    }
                }

                if (!exist)
                {
                    // The third argument is true only for fire-protection sockets with simple
                    // train topology while IsTraceFireProofMode is on.
                    bool extra = slot.IsFireProtectSystem && slot.BusSlotType ==
                        OpsTrainTopologyTypeEnum.TrainSimple && IsTraceFireProofMode;
                    innerPair = new SlotRecord(slot, cord, extra) { Count = 1 };
                    segDataList.Add(innerPair);
                }
                else
                {
                    // Example: a regular socket that crosses the same segment twice with the same
                    // cord ends up with one record whose Count is 2.
                    innerPair.Count++;
                }

                // Length is added for every trace segment, whether its record was new or reused.
                lsum += seg.Length;
            }

            // The length is also added to a running total per cord DbId.
            if (!wireLengths.ContainsKey(cord.DbId))
                wireLengths.Add(cord.DbId, 0);

            wireLengths[cord.DbId] += lsum;
            sum += lsum;

            return sum;
        }

        /// <summary>
        /// For each trace segment whose real trace is an IScsWireTraceSegment, appends one INFO
        /// cable entry per record, carrying the record's count and return flag. It then marks that
        /// trace modified once.
        /// </summary>
        private void CalculateSums(IDictionary<ITraceSegment, List<SlotRecord>> traceDic)
        {
            foreach (var pair in traceDic)
            {
                ITraceSegment traceSegment = pair.Key;
                IScsWireTraceSegment segment = traceSegment?.RealTrace as IScsWireTraceSegment;
                if (segment is null)
                    continue;
                foreach (SlotRecord innerPair in pair.Value)
                {
                    ThrowIf.Variable.IsNull(innerPair, nameof(innerPair));

                    var cableSettings = new CableSettings
                    {
                        AppType = ApplicationTypeEnum.Ops,
                        ConType = CableTypeEnum.INFO,
                        SegId = traceSegment.SegmentId,
                        MasterId = innerPair.Slot.AcId,
                        OutId = default(GlobalId),
                        Cable = innerPair.Cord.Db,
                        CableCount = innerPair.Count,
                        IsReturnCable = innerPair.IsReturnCord,
                    };
                    segment.AppendCable(cableSettings);
                }

                traceSegment.RealTrace.Modify();
            }
        }

        /// <inheritdoc />
        public static TraceRoutingMethodEnum TraceRoutingMethod { get; set; }

        /// <inheritdoc />
        public static bool IsTraceFireProofMode { get; set; }
    }
}
