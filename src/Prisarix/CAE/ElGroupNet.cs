/*
 * Builds and maintains the cable routing tree of one feeder group (the `CaeFider` held in
 * `Group`). It covers the equipment attached to the group, which phase threads and cables run
 * along which trace segments, where cables fork at cases, and which downstream supply devices
 * continue the chain. `Build` runs a fixed pipeline: collect equipment, route required phase
 * threads along Dijkstra ways from each port, split threads into cables per segment, walk the
 * traced cables joint by joint into a tree of `EtConnNetItem` nodes rooted at the group, then
 * flatten that tree into a cable table. Later steps read state left by earlier ones: the
 * supply-cable cache and segment pairs filled during thread routing drive cable splitting and
 * decide which supply devices become new branch roots. The edit methods change wires on threaded
 * cables, then retrace the group's wires and save modified objects, while `BuildTraceCashe`
 * separately groups runs of trace segments from the finished tree.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Extensions;
using Prisarix.Common.Guard;
using Prisarix.Common.Nets;
using Prisarix.Electrica;
using Prisarix.Et;
using Prisarix.Extensions;
using Prisarix.ObjectLib.WireCommon.CaeFider.NetTools;
using Prisarix.ObjectLib.WireCommon.Canals;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbWires;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Platform.WeakEventManager;
using Prisarix.SCS;
using Prisarix.Studio.Utils;
using Prisarix.Utils;

namespace Prisarix.CAE
{
    /// <summary>
    /// Этот класс хранит структуру ветвей группы и ее root
    /// </summary>
    public sealed class ElGroupNet : EtConnGroupNet
    {
        /// <summary>
        /// Net of the group node; used for opening objects by id, for the Dijkstra algorithm and
        /// for saving modified objects.
        /// </summary>
        private readonly IAcadNet _currentNet;
        private readonly ICanalWireTracer _canalWireTracer;
        private readonly IDatabaseProxyComponent _databaseProxyComponent;
        private readonly ICaseMastersObserver _caseMastersObserver;

        /// <summary>
        /// Хранит список элементов, входящих в группу
        /// </summary>
        List<IAcadObject> Equipment { get; } = new();

        /// <summary>
        /// генерируемый перечень кабелей
        /// </summary>
        public ElGroupCableTable CableTable { get; } = new ElGroupCableTable();

        /// <summary>Таблица кэша потребителей кабелей. По идентификатору ид кабеля, находим список кабелей</summary>
        readonly SortedList<GlobalId, ElSupplyCableCashe> _supplyCabelCashe = new SortedList<GlobalId, ElSupplyCableCashe>();

        /// <summary>
        /// Segment/container pairs returned while phase threads are appended to trace segments;
        /// `RouteCables` later asks each segment to split its threads into cables.
        /// </summary>
        readonly List<SegmentGroupContainerPair> _segPairs = new List<SegmentGroupContainerPair>();
        /// <summary>
        /// The group's own outgoing cable, found during equipment collection; it is also the
        /// default cable id for any phase thread or section port whose cable id is null.
        /// </summary>
        ScsCableOut _groupOut;
        /// <summary>
        /// Worklist of devices whose outgoing cables still have to be walked;
        /// `AddNodeCabelSupplyers` appends to it while the current batch is being processed.
        /// </summary>
        List<EtConnNetItem> _startDevices;
        List<EtConnNetItem> _processedDevices;

        PrisarixWeakEventManager<IAcadObject, PropertyChangedEventArgs, ElGroupDevice> _textChangedEventManager;
        /// <summary>
        /// Id of the cable currently being walked from a device; read deep inside the recursive
        /// segment walk to decide which segments carry that cable and which suppliers continue it.
        /// </summary>
        GlobalId _curCabelId;

        /// <summary>
        /// Records of consecutive trace segments, filled by `BuildTraceCashe`.
        /// </summary>
        public List<TraceCasheRecord> TraceCashe { get; } = new List<TraceCasheRecord>();

        /// <summary>
        /// `fider` must also be an `AcadNetNode`, because the explicit cast used to get its net
        /// throws otherwise.
        /// </summary>
        public ElGroupNet(CaeFider fider, ICanalWireTracer canalWireTracer, IDatabaseProxyComponent databaseProxyComponent, ICaseMastersObserver caseMastersObserver)
        {
            ThrowIf.Argument.IsNull(fider, nameof(fider));
            ThrowIf.Argument.IsNull(caseMastersObserver, nameof(caseMastersObserver));
            ThrowIf.Argument.IsNull(canalWireTracer, nameof(canalWireTracer));
            ThrowIf.Argument.IsNull(databaseProxyComponent, nameof(databaseProxyComponent));

            Group = fider;
            _currentNet = ((AcadNetNode)fider).Net;
            _canalWireTracer = canalWireTracer;
            _databaseProxyComponent = databaseProxyComponent;
            _caseMastersObserver = caseMastersObserver;
        }

        /// <summary>
        /// The order matters: thread routing needs the equipment list, cable splitting needs the
        /// segment pairs from thread routing, and the cable table is built from the tree that
        /// `BindNet` returns.
        /// </summary>
        public void Build()
        {
            // Only the per-build caches are cleared here; the cable table and its records are
            // cleared inside `BuildCableTable`, and `TraceCashe` only in `BuildTraceCashe`.
            GnClear();

            BuildEquipList();

            RouteThreads();

            RouteCables();

            RootItem = BindNet();

            BuildCableTable();
        }

        void GnClear()
        {
            _supplyCabelCashe.Clear();
            _segPairs.Clear();
            Equipment.Clear();
        }

        /// <summary>
        /// Consumes the segment pairs collected during thread routing, so it has an effect only
        /// after `RouteThreads` has run in the same build.
        /// </summary>
        void RouteCables()
        {
            foreach (SegmentGroupContainerPair pair in _segPairs)
            {
                pair.Segment.SeparateThreadsToCabels(pair.Container);
            }
        }

        /// <summary>
        /// Equipment starts as the group's slaves, then gains case masters not already present,
        /// then the group's own outgoing cable, which must exist or the build stops with an
        /// exception.
        /// </summary>
        void BuildEquipList()
        {
            foreach (IPortSlave iter in Group.Slaves)
            {
                Equipment.Add(iter);
            }

            // New case masters are collected separately and added only after the loop, because
            // `Equipment` is being enumerated and cannot change during it; `added` is the same
            // list on every call.
            var newItems = new List<IAcadObject>();
            var added = new List<IAcadObject>();

            foreach (IAcadObject eqp in Equipment)
            {
                IEnumerable<IAcadObject> caseMasters = 
                    _caseMastersObserver.GetCaseMasters(eqp,new List<IAcadObject>(),added);

                foreach (var acadObject in caseMasters)
                {
                    // Skips objects already in the equipment or already queued, so each case
                    // master is added once even when several items report it.
                    if (Equipment.Contains(acadObject) || newItems.Contains(acadObject)) { continue; }

                    newItems.Add(acadObject);
                }
            }
            
            Equipment.AddRange(newItems);

            _groupOut = Group.GetChild<ScsCableOut>();
            if (_groupOut != null)
            {
                Equipment.Add(_groupOut);
            }
            else
            {
                throw new Exception("Can't find out cable in group");
            }

            // Phase threads are cleared before routing so that threads appended in this build do
            // not mix with those from an earlier one.
            ClearPhaseThreads();
        }

        /// <summary>
        /// Clears phase threads on every wire-thread object under the main owners of the equipment,
        /// plus on owners that are wire-thread objects themselves; an owner shared by several
        /// equipment items is visited once per item.
        /// </summary>
        void ClearPhaseThreads()
        {
            var inteOwners = Equipment.Select(e => e.MainOwner).ToList();

            var wiresInternal = inteOwners.SelectMany(
                    o => o.GetChildrenRecursively<IWireThreadObject>());

            var wiresExternal = inteOwners.OfType<IWireThreadObject>();

            IEnumerable<IWireThreadObject> wiresAll = wiresInternal.Concat(wiresExternal);

            foreach (IWireThreadObject wireChiled in wiresAll)
            {
                wireChiled.ClearPhaseThreads();
            }
        }

        /// <summary>
        /// Finds the threaded cable behind a tree cable through the summary for its cable id; if
        /// none matches, nothing changes and no table event is raised.
        /// </summary>
        public void SetCableIsSpec(ElGroupCable cable, bool isSpec)
        {
            Guard.ThrowIf.Argument.IsNull(cable, nameof(cable));
            ElThreadedCable threadedCable = CableTable.GetCabelSummary(cable.Cabel.CabelId).GetThreadedCable(cable);
            if (threadedCable == null) { return; }

            threadedCable.SetIsSpec(isSpec);

            RiseOnBuildCableTable();
        }

        /// <summary>
        /// Raises the table-rebuilt event whenever a threaded cable is found, even when the wire
        /// selection returns nothing.
        /// </summary>
        public ElWire EditRecord(ElGroupCable cable)
        {
            Guard.ThrowIf.Argument.IsNull(cable, nameof(cable));
            ElThreadedCable threadedCable = CableTable.GetCabelSummary(cable.Cabel.CabelId).GetThreadedCable(cable);
            if (threadedCable == null) { return null; }
            var elWire = EditRecord(threadedCable);
            RiseOnBuildCableTable();

            return elWire;
        }

        /// <summary>
        /// Accepts only a threaded cable that has thread data; the database picker is limited to
        /// wires that cable accepts, and a null selection leaves the cable unchanged.
        /// </summary>
        public override ElWire EditRecord(object target)
        {
            if (target is not ElThreadedCable threadedCable || threadedCable.ThreadData == null) { return null; }
            ElWire selRecord = _databaseProxyComponent.SelectDbObject<ElWire>(threadedCable.IsWireSuitablePredicate())
                as ElWire;
            SetWireToCable(selRecord, threadedCable);

            return selRecord;
        }

        /// <summary>
        /// Applies one selected wire to all threaded cables among `targets`; other objects are
        /// ignored, and wires are retraced and saved once after all cables are set.
        /// </summary>
        public override ElWire EditRecords(ReadOnlyList<object> targets)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(targets.IsValid, nameof(targets));
            var threadedCables = new List<ElThreadedCable>(targets.Count);

            foreach (object el in targets)
            {
                if (el is ElThreadedCable threadedCable)
                {
                    threadedCables.Add(threadedCable);
                }
            }

            // If `targets` holds no threaded cable, the local predicate accepts every wire,
            // because its loop has nothing to reject.
            ElWire selRecord = _databaseProxyComponent.SelectDbObject<ElWire>(IsWireSuitablePredicate)
                as ElWire;
            
            if (selRecord == null) { return null; }

            foreach (ElThreadedCable threadedCable in threadedCables)
            {
                threadedCable.SetWire(selRecord);
            }

            OnCableChanged();

            return selRecord;


            // A wire qualifies only when every collected threaded cable accepts it; for example,
            // with two cables where only the first accepts wire W, W is filtered out.
            bool IsWireSuitablePredicate(ElWire wire)
            {
                foreach (ElThreadedCable threadedCable in threadedCables)
                {
                    if (!threadedCable.IsWireSuitablePredicate()(wire))
                    {
                        return false;
                    }
                }

                return true;
            }
        }

        /// <summary>
        /// Same lookup as `SetCableIsSpec`; a missing threaded cable leaves the table untouched.
        /// </summary>
        public void ResetRecord(ElGroupCable cable)
        {
            Guard.ThrowIf.Argument.IsNull(cable, nameof(cable));
            ElThreadedCable threadedCable = CableTable.GetCabelSummary(cable.Cabel.CabelId).GetThreadedCable(cable);
            if (threadedCable == null) { return; }
            ResetRecord(threadedCable);
            RiseOnBuildCableTable();
        }

        /// <summary>
        /// Returns false for anything that is not a threaded cable; otherwise the wire is reset and
        /// the group's wires are retraced and saved.
        /// </summary>
        public override bool ResetRecord(object target)
        {
            if (target is not ElThreadedCable threadedCable) { return false; }
            threadedCable.ResetWire();
            OnCableChanged();
            return true;
        }

        /// <summary>
        /// A null wire means nothing was selected, so no retrace or save is done.
        /// </summary>
        void SetWireToCable([CanBeNull] ElWire wire, [NotNull] ElThreadedCable threadedCable)
        {
            if (wire == null) { return; }

            threadedCable.SetWire(wire);
            OnCableChanged();
        }

        /// <summary>
        /// Every wire change goes through here, so the group's wire tracing and the saved model
        /// stay in step with the edited cable.
        /// </summary>
        void OnCableChanged()
        {
            _canalWireTracer.TraceWires(Group, true);
            _currentNet.ModelObjects.SaveMeModifiedObjects();
        }

        public CaeFider Group { get; }

        /// <summary>
        /// Needs `RootItem` from `BindNet`, because the table is built from that tree together with
        /// the group id.
        /// </summary>
        internal void BuildCableTable()
        {
            CabelRecords.Clear();
            CabelRecordType = typeof(ElThreadedCable);

            CableTable.CabelSummaryList.Clear();
            CableTable.BuildTable(RootItem, Group.AcId);

            // `CabelRecords` ends up as a flat list: each chapter header is followed directly by
            // the threaded cables of its summary, so consumers can rely on that order.
            foreach (ElCableSummary summary in CableTable.CabelSummaryList)
            {
                var cabelOut = _currentNet.OpenObject(summary.CableId) as ScsCableOut;
                // Summaries whose id does not open as an `ScsCableOut` get no chapter and no
                // records.
                if (cabelOut == null) { continue; }
                summary.LoadDbCables(cabelOut);
                var chapter = new ElThreadedCableChapter();

                IAcadObject cabelParent = cabelOut.ParentObject;
                IAcadObject fider = cabelParent.MainOwner;

                // When the cable's parent is not its own main owner, the chapter is titled "owner
                // : parent"; otherwise the parent adds nothing, so the port name is used, as in
                // "owner : port".
                if (!ReferenceEquals(fider, cabelParent))
                {
                    chapter.CableName = fider.TitleName + " : " + cabelParent.TitleName;
                }
                else
                {
                    chapter.CableName = fider.TitleName + " : " + ((IPort)cabelOut).GetPortName();
                }

                CabelRecords.Add(chapter);

                // имя кабеля
                summary.SummaryOutName = chapter.CableName;

                // выгружаем кабели в кучу
                foreach (ElThreadedCable thCable in summary.CableList)
                {
                    CabelRecords.Add(thCable);
                }
            }

            RiseOnBuildCableTable();
        }

        /// <summary>
        /// Every case device created where a cable forks into several; reset on each `BindNet`.
        /// </summary>
        public List<ElGroupDevice> SplitCases { get; private set; }

        /// <summary>
        /// Created once and then reused. The adapter converts a generic handler into
        /// PropertyChangedEventHandler so that device texts follow renames; it binds the handler's
        /// own target and method, so the one made on removal equals the one added.
        /// </summary>
        PrisarixWeakEventManager<IAcadObject, PropertyChangedEventArgs, ElGroupDevice> TextChangedEventManager
        {
            get
            {
                Func<EventHandler<PropertyChangedEventArgs>, PropertyChangedEventHandler> convert =
                    handler => (PropertyChangedEventHandler)Delegate.CreateDelegate(
                        typeof(PropertyChangedEventHandler), handler.Target, handler.Method);

                // Any object passed to `AddListener` must implement `INotifyPropertyChanged`,
                // because both the add and remove lambdas cast the source to it.
                return _textChangedEventManager ?? (_textChangedEventManager =
                    PrisarixWeakEventManager<IAcadObject, PropertyChangedEventArgs, ElGroupDevice>.GetMgr(
                        (s, h) =>
                            ((INotifyPropertyChanged)s).
                            PropertyChanged += convert(h),
                        (s, h) =>
                            ((INotifyPropertyChanged)s).
                            PropertyChanged -= convert(h)));
            }
        }

        /// <summary>
        /// Builds the device tree: the root device stands for the group, devices reached over
        /// cables hang below it, and consumers that no cable walk reached are listed separately as
        /// untraced.
        /// </summary>
        internal EtConnNetItem BindNet()
        {
            _startDevices = new List<EtConnNetItem>();
            _processedDevices = new List<EtConnNetItem>();
            SplitCases = new List<ElGroupDevice>();

            // The root device is both the first worklist entry and the return value, so `RootItem`
            // is this object.
            var startDevice = new ElGroupDevice(this);
            startDevice.BuildControlNet(Group);
            startDevice.ItemColor = CwColors.Brown;

            startDevice.Text = Group.TitleName;
            startDevice.ItemImage = Group.Image;
            startDevice.ItemObject = Group;

            startDevice.PropertyObject = Group;
            _startDevices.Add(startDevice);

            TextChangedEventManager.AddListener(Group, startDevice);

            // The group's main node owner is marked processed up front, so `IsProcessedDevice`,
            // which compares ids of item objects, treats it as already handled during the walk and
            // the untraced scan.
            var processDevice = new EtConnNetItem
            {
                ItemObject = Group.MainAcadNodeOwner,
                PropertyObject = Group.MainAcadNodeOwner
            };

            _processedDevices.Add(processDevice);

            // Must run before the untraced scan, so consumers already placed in the tree are
            // excluded there.
            RouteCabelsFromDevices();

            // Consumers among the main node owners of the equipment that were not reached become
            // untraced entries of the root; marking each as processed also keeps duplicate owners
            // from being listed twice.
            Equipment.Select(acadObject => acadObject.MainAcadNodeOwner).OfType<CaeConsumer>().
                Select(mainAcadNodeOwner => new EtConnNetItem { ItemObject = mainAcadNodeOwner, PropertyObject = mainAcadNodeOwner })
                .ForEach(
                device =>
                {
                    if (IsProcessedDevice(device)) { return; }
                    startDevice.UntracedConsumers.Add(device);
                    _processedDevices.Add(device);
                });
            return startDevice;
        }

        /// <summary>
        /// Breadth-wise worklist: each pass takes the current batch and starts an empty list that
        /// new supplier devices are appended to, and the loop ends when a pass adds none.
        /// </summary>
        void RouteCabelsFromDevices()
        {
            do
            {
                var els = _startDevices;
                _startDevices = new List<EtConnNetItem>();

                // `Where` is evaluated lazily, and each device is marked processed right after
                // routing, so a second entry for the same object later in the same batch is
                // skipped.
                foreach (EtConnNetItem item in els.Where(device => !IsProcessedDevice(device)))
                {
                    RouteCabelsFromDevice(item);

                    _processedDevices.Add(item);
                }
            } while (_startDevices.Count != 0);
        }

        /// <summary>
        /// Walks every outgoing cable of the device; devices that are not cable supply objects have
        /// none.
        /// </summary>
        void RouteCabelsFromDevice(EtConnNetItem device)
        {
            foreach (ScsCableOut outCabel in GetOutDeviceCabels(device))
            {
                RouteCabelFromDevice(device, outCabel);
            }
        }

        static List<ScsCableOut> GetOutDeviceCabels(EtConnNetItem device)
        {
            var supplyObj = device.ItemObject as ICableSupplyObject;
            if (supplyObj != null)
            {
                return supplyObj.CabelOuts;
            }

            return new List<ScsCableOut>();
        }

        /// <summary>
        /// `_curCabelId` is set before the walk because the recursive segment walk and supplier
        /// handling both read it instead of taking it as a parameter.
        /// </summary>
        void RouteCabelFromDevice(EtConnNetItem device, ScsCableOut cabel)
        {
            _curCabelId = cabel.AcId;

            EtConnNetItem currentDevice = BuildOutDevice(device, cabel);

            // The walk starts from each joint of the device's main node owner, each with its own
            // empty visited list, zero length and no previous trace.
            var acadNode = (device.ItemObject as IAcadObject)?.MainAcadNodeOwner;
            if (acadNode == null) { return; }

            foreach (IJointObject joint in acadNode.Nodes.OfType<IJointObject>())
            {
                RouteNextCabelSegments(joint, currentDevice, new List<ITraceSegment>(), null, 0);
            }
        }

        /// <summary>
        /// When the cable belongs to a different feeder than the device, that feeder gets its own
        /// child device and the walk hangs under it; otherwise cables attach directly to the
        /// device.
        /// </summary>
        EtConnNetItem BuildOutDevice(EtConnNetItem device, ScsCableOut cabel)
        {
            var fider = cabel.ParentObject as CaeFider;
            if (fider == null) { return device; }
            if (fider == device.ItemObject) { return device; }

            var newDevice = new ElGroupDevice(this);
            newDevice.BuildControlNet(fider);
            newDevice.ItemColor = CwColors.Brown;
            newDevice.Text = fider.TitleName;
            newDevice.ItemImage = fider.Image;
            newDevice.ItemObject = fider;
            newDevice.PropertyObject = fider;

            TextChangedEventManager.AddListener(fider, newDevice);
            device.Children.Add(newDevice);

            return newDevice;
        }


        /// <summary>
        /// Recursive step from one joint, where `prevItem` is the tree node the next cables attach
        /// to, `prevTraces` is the visited list shared by every branch of this walk, and
        /// `prevLength` is the cable length accumulated since the last fork or end.
        /// </summary>
        void RouteNextCabelSegments(IJointObject joint, EtConnNetItem prevItem, List<ITraceSegment> prevTraces,
            ITraceSegment prevTrace, double prevLength)
        {
            var thisCables = new List<ElGroupCable>();
            var vertCaseObjs = new List<AcadVerticalCanalTrace>();
            var lvSuppObjList = new List<ICableSupplyObject>();
            var fittings = new List<ScsFitting>();

            // Sorts the joint's nodes into continuing cables, vertical canals, fittings and
            // candidate downstream suppliers.
            foreach (INode node in joint.Nodes)
            {
                if (node is ScsFitting)
                {
                    fittings.Add(node as ScsFitting);
                }
                var traceSegment = node as ITraceSegment;

                if (traceSegment != null)
                {
                    // A segment already walked is ignored entirely, including the supplier check
                    // below, which stops the walk from going back along a cable.
                    if (prevTraces.Contains(traceSegment)) { continue; }

                    if (traceSegment.RealTrace is AcadVerticalCanalTrace acadVerticalCanal)
                    {
                        vertCaseObjs.Add(acadVerticalCanal);
                    }

                    // A segment continues the walk only if its wire data reports that it carries
                    // the current cable of this group.
                    ElCabelRecord cabelRec = traceSegment.Content<WireTraceSegmentData>().IsWayByCabel(Group.AcId, _curCabelId);
                    if (cabelRec != null)
                    {
                        var elGrCabel =
                            new ElGroupCable(this)
                            {
                                ItemColor = CwColors.Blue, ItemObject = traceSegment, Cabel = cabelRec
                            };
                        elGrCabel.PropertyObject = elGrCabel;
                        thisCables.Add(elGrCabel);

                        // Power is the image when the segment has no cable, and for any cable type
                        // other than control.
                        if (elGrCabel.SegmentCable == null)
                        {
                            elGrCabel.ItemImage = ObjectLib.WireCommon.Db.Images.W_PowerCabel;
                        }
                        else
                        {
                            switch (elGrCabel.SegmentCable.CableType)
                            {
                                case CableTypeEnum.POWER:
                                    elGrCabel.ItemImage = ObjectLib.WireCommon.Db.Images.W_PowerCabel;
                                    break;
                                case CableTypeEnum.CONTROL:
                                    elGrCabel.ItemImage = ObjectLib.WireCommon.Db.Images.W_CtrolCabel;
                                    break;
                                default:
                                    elGrCabel.ItemImage = ObjectLib.WireCommon.Db.Images.W_PowerCabel;
                                    break;
                            }
                        }

                        continue;
                    }
                }

                // A node counts as a supplier only after at least one trace has been walked and
                // only if thread routing put its id in the supply cache.
                var cabelSupplyObj = node as ICableSupplyObject;
                if (cabelSupplyObj != null && (prevTrace != null) &&
                    _supplyCabelCashe.IndexOfKey(cabelSupplyObj.AcId) != -1)
                {
                    lvSuppObjList.Add(cabelSupplyObj);
                }
            }

            // A run of single continuations ends here when there are zero or several next cables:
            // the last cable gets the accumulated length. For example, cables of 3.0 and 4.5 in a
            // row ending at a joint with no further cable give the second one
            // `CalculateRoundDelta(7.5)`.
            if (thisCables.Count != 1)
            {
                (prevItem as ElGroupCable)?.CalculateRoundDelta(prevLength);
                prevLength = 0;
            }

            // With no continuing cable, the walk ends, and matching suppliers become devices that
            // are queued for their own cable walks.
            if (thisCables.Count == 0)
            {
                AddNodeCabelSupplyers(lvSuppObjList, prevItem);
                return;
            }

            // Suppliers found while cables still continue are not added to the tree; the localized
            // message is thrown and caught at once only so that it gets logged.
            if (lvSuppObjList.Count > 0)
            {
                try
                {
                    throw new Exception(string.Format(WireCommonLocalizationDictionary.LvEtHasNoCaseMsg.GetLocalizedString(),Group.MainOwner.TitleName, Group.TitleName));
                }
                catch(Exception ex)
                {
                    ex.Log();
                }
            }

            // A fork of two or more cables gets a case device between the incoming item and the
            // outgoing cables, and those cables then attach to the case device.
            var isSplit = (thisCables.Count > 1);
            if (isSplit)
            {
                var newDevice = new ElGroupCaseDevice(this)
                                    {
                                        Text = WireCommonLocalizationDictionary.Case.GetLocalizedString(),
                                        ItemColor = CwColors.Chocolate,
                                        ItemImage = ObjectLib.WireCommon.Db.Images.W_VerticalCanal,
                                        IsNetResistance = false,
                                        Parent = prevItem
                                    };

                newDevice.Parent = prevItem;
                prevItem.Children.Add(newDevice);
                
                IAcadObject vertObj = GetCaseObject(prevTrace, thisCables, out double height);

                // If the traces give no vertical object, the first fitting is used, but a vertical
                // canal found at the joint takes precedence because it is checked second.
                if (vertObj == null)
                {
                    if (fittings.Count > 0)
                    {
                        vertObj = fittings[0];
                    }
                    if (vertCaseObjs.Count > 0)
                    {
                        vertObj = vertCaseObjs[0];
                    }
                }

                // When there is no previous trace, the height from `GetCaseObject` is still
                // `double.MinValue` at this point.
                newDevice.DeviceHeight = height;
                if (vertObj != null)
                {
                    ElDbCase ddd = GetDbCase(vertObj, height);
                    newDevice.ItemObject = vertObj;
                    newDevice.PropertyObject = ddd;
                    // When a case record exists for this group at that height, its outgoing cable
                    // list is rebuilt: the incoming cable first (null when the previous item is
                    // not a cable), then all outgoing cables.
                    if (ddd != null)
                    {
                        newDevice.Text = newDevice.Text + " " + ddd.Label;
                        ddd.OutCabels.Clear();
                        ddd.OutCabels.Add(prevItem as ElGroupCable);
                        ddd.OutCabels.AddRange(thisCables);
                    }
                }

                // Сохраняем все точки развилок
                SplitCases.Add(newDevice);
                // From here the outgoing cables attach under the case device instead of the
                // previous item.
                prevItem = newDevice;
            }

            foreach (ElGroupCable elGroupCabel in thisCables)
            {
                // `prevTraces` grows during this loop through recursion, so a cable whose segment
                // was reached by an earlier sibling's branch is skipped.
                if (prevTraces.Contains(elGroupCabel.TraceSegment)) continue;

                // Проставляем на участок трассы кабелей
                elGroupCabel.TraceSegment.Content<WireTraceSegmentData>().AppendCable(elGroupCabel, Group.AcId);

                elGroupCabel.Parent = prevItem;
                prevItem.Children.Add(elGroupCabel);

                // A segment whose far end is not a joint ends this branch; the cable stays in the
                // tree but is not marked visited.
                IJointObject nextJoint = GetNextJoint(elGroupCabel.TraceSegment, joint);

                if (nextJoint != null)
                {
                    prevTraces.Add(elGroupCabel.TraceSegment);
                    RouteNextCabelSegments(nextJoint, elGroupCabel, prevTraces, elGroupCabel.TraceSegment,
                        prevLength + elGroupCabel.CableLengthWithoutRound);
                }
            }
        }

        /// <summary>
        /// Picks the first case child of the vertical object at the given mounting height, compared
        /// with an epsilon, that belongs to this group.
        /// </summary>
        ElDbCase GetDbCase(IAcadObject vertObj, double hLevel)
        {
            return vertObj.GetChildren<ElDbCase>().
                FirstOrDefault(caseIter => caseIter.MountingHeightMm.EqualsWithEpsilon(hLevel) && caseIter.Group == Group);
        }

        /// <summary>
        /// Among the incoming and outgoing traces, the last vertical trace wins as the case object,
        /// and the last canal-bearing trace gives the height.
        /// </summary>
        static ITraceVertical GetCaseObject(ITraceSegment prevTrace, List<ElGroupCable> nextCables, out double height)
        {
            height = double.MinValue;
            if (prevTrace == null) { return null; }
            var traces = new List<ITraceSegment> { prevTrace };
            traces.AddRange(nextCables.Select(cable => cable.TraceSegment));

            ITraceVertical vertObj = null;
            foreach (ITraceSegment trace in traces)
            {
                if (trace.RealTrace is ITraceVertical resultVertObj)
                {
                    vertObj = resultVertObj;
                }
                else
                {
                    if (trace.RealTrace is ScsTrace tr)
                    {
                        if (tr.TraceCanal != null)
                        {
                            height = tr.Height;
                        }
                    }
                }
            }

            // With no canal height found, a vertical cable object supplies its mounting height,
            // and any other result, including no vertical object, gives 0.
            if (height.EqualsWithEpsilon(double.MinValue))
            {
                if (vertObj is ScsVerticalCableObject verticalCableObject)
                {
                    height = verticalCableObject.MountingHeightMm;
                }
                else
                {
                    height = 0;
                }
            }

            return vertObj;
        }

        /// <summary>
        /// Creates a device for each candidate supplier whose cache entry lists the current cable,
        /// shows it under `prevItem` and queues it so its own outgoing cables are walked in a later
        /// worklist pass.
        /// </summary>
        void AddNodeCabelSupplyers(List<ICableSupplyObject> lvSuppObjList, EtConnNetItem prevItem)
        {
            foreach (ICableSupplyObject supplyer in lvSuppObjList)
            {
                IAcadObject complexPart = supplyer;

                if (complexPart == null || !_supplyCabelCashe[complexPart.AcId].CableIds.Contains(_curCabelId))
                {
                    continue;
                }

                // The device is built for the supplier's incoming device for this group; when that
                // differs from the supplier, the text is "(supplier) incoming".
                IAcadObject supplyObj = supplyer.GetCabelInDevice(Group.AcId);

                var newDevice = new ElGroupDevice(this);
                newDevice.BuildControlNet(supplyObj);

                if (ReferenceEquals(complexPart, supplyObj))
                {
                    newDevice.Text = supplyObj.TitleName;
                }
                else
                {
                    newDevice.Text = "(" + complexPart.TitleName + ") " + supplyObj.TitleName;
                }
                TextChangedEventManager.AddListener(supplyObj, newDevice);

                newDevice.ItemColor = CwColors.Green;
                newDevice.ItemImage = supplyObj.Image;
                newDevice.ItemObject = supplyObj;

                // For a complex-part consumer whose complex object is an acad object, the text,
                // image and property object come from that complex object instead.
                if (supplyObj is IComplexPartConsumer complexPartConsumer)
                {
                    if (complexPartConsumer.GetComplexObject() is IAcadObject realTarget)
                    {
                        newDevice.PropertyObject = realTarget;
                        newDevice.Text = realTarget.TitleName;
                        newDevice.ItemImage = realTarget.Image;
                    }
                }
                else
                {
                    newDevice.PropertyObject = supplyObj;
                }

                newDevice.IsNetResistance = false;
                newDevice.Parent = prevItem;
                // Suppliers are marked non-resistive and attached under the cable that reached
                // them.
                prevItem.Children.Add(newDevice);

                // подключаем для этого девайса следующие кабеля
                _startDevices.Add(newDevice);
            }
        }

        /// <summary>
        /// Only a trace with exactly two end nodes can carry a cable; the result is the other end
        /// when it is a joint, or null when `thisJoint` is neither end.
        /// </summary>
        static IJointObject GetNextJoint(INode trace, IJointObject thisJoint)
        {
            if (trace.Nodes.Count != 2)
            {
                // тут не может быть кабеля
                return null;
            }
            if (ReferenceEquals(trace.Nodes[0], thisJoint))
            {
                return trace.Nodes[1] as IJointObject;
            }
            if (ReferenceEquals(trace.Nodes[1], thisJoint))
            {
                return trace.Nodes[0] as IJointObject;
            }

            return null;
        }

        /// <summary>
        /// Identity is the `AcId` of the item object, so different tree items wrapping the same
        /// model object count as the same device.
        /// </summary>
        bool IsProcessedDevice(EtConnNetItem device)
        {
            var acadDev = device.ItemObject as IAcadObject;
            return _processedDevices.Select(dev => dev.ItemObject as IAcadObject).
                Any(iter => iter != null && iter.AcId == acadDev.AcId);
        }

        /// <summary>
        /// Read on each access from the net's shared Dijkstra holder, not cached here.
        /// </summary>
        DijkstraAlgorithm GroupDijkstraAlgorithm => _currentNet.DijkstraAlgorithm.Algorithm;

        /// <summary>
        /// Picks the ports threads are routed from: the equipment's outgoing cable directly, or the
        /// outgoing cables of a supply object, reached either as the owner of a port slave or as
        /// the equipment itself.
        /// </summary>
        internal void RouteThreads()
        {
            foreach (IAcadObject equipIter in Equipment)
            {
                ScsCableOut cabelOut = equipIter as ScsCableOut;
                if (cabelOut != null)
                {
                    RouteThreads(cabelOut);
                }
                else
                {
                    IPortSlave eqpPort = equipIter as IPortSlave;

                    if (eqpPort != null)
                    {
                        // A port slave whose owner is not a cable supply object routes nothing.
                        if (eqpPort.SlaveOwner is ICableSupplyObject equipIterInfeeder)
                        {
                            RouteThreadsForCableSupplyObject(equipIterInfeeder);
                        }
                    }
                    else
                    {
                        var localVarIter = equipIter as ICableSupplyObject;
                        if (localVarIter != null)
                        {
                            RouteThreadsForCableSupplyObject(localVarIter);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Routes only outgoing cables whose parent is not a feeder object or whose feeder is this
        /// group, so cables of other feeders on the same supplier are left alone.
        /// </summary>
        private void RouteThreadsForCableSupplyObject(ICableSupplyObject supplyObj)
        {
            foreach (ScsCableOut outCabel in supplyObj.CabelOuts)
            {
                if (outCabel.ParentObject is not IFiderObject fiderObject || fiderObject.GetFider() == Group)
                {
                    RouteThreads(outCabel);
                }
            }
        }

        /// <summary>
        /// A port is routed only when something depends on it: its parent feeder has slaves, the
        /// port itself has slaves, or its parent switch section has slaves.
        /// </summary>
        void RouteThreads(IPort port)
        {
            var acadPort = port as IAcadObject;
            if (acadPort == null) return;

            bool notRouted = false;

            var fProt = acadPort.ParentObject as CaeFider;
            if (fProt != null && fProt.Slaves.Count != 0)
            {
                notRouted = true;
            }

            if (port.Slaves.Count != 0)
            {
                notRouted = true;
            }

            if ((acadPort.ParentObject as ElSwitchSection)?.Slaves.Count > 0)
            {
                notRouted = true;
            }
            
            if (!notRouted) return;

            IAcadNode portAcadNode = acadPort.MainAcadNodeOwner;

            if (portAcadNode == null) return;

            // With no bridges in the net graph there is no way to follow, so routing stops before
            // running Dijkstra.
            if (GroupDijkstraAlgorithm.Bridges.Count == 0) return;

            // One Dijkstra run per joint of the port's node, each giving shortest ways from that
            // joint within the group.
            foreach (var joint in portAcadNode.Nodes.OfType<IJointObject>())
            {
                DijkstraResult dijResult = GroupDijkstraAlgorithm.DoDijkstra(joint, Group);

                RouteThreads(dijResult, acadPort);
            }
        }

        /// <summary>
        /// For each equipment item reachable from the port, appends the phase threads it requires
        /// and that belong to this port onto every trace segment of the way, and records the
        /// required thread's cable in the supply cache of the item's node.
        /// </summary>
        void RouteThreads(DijkstraResult dijResult, IAcadObject port)
        {
            foreach (IAcadObject objTemp in Equipment)
            {
                // The object whose required threads are used is the owner of a port slave, or
                // otherwise the equipment's main node owner.
                IAcadObject signRootCable = null;
                var eqpPort = objTemp as IPortSlave;
                if (eqpPort != null)
                {
                    signRootCable = eqpPort.SlaveOwner as IAcadObject;
                }
                else
                {
                    signRootCable = objTemp.MainAcadNodeOwner;
                }

                foreach (var joint in objTemp.MainAcadNodeOwner.Nodes.OfType<IJointObject>())
                {
                    DijkstraShotestWay way = dijResult.GetWay(joint);
                    if (!way.IsExist()) continue;

                    if (signRootCable is IWireThreadObject wireThreadObject)
                    {
                        List<ElPhaseThread> reqPhThr = wireThreadObject.RequiredPhaseThreads;
                        if (reqPhThr.Count == 0) continue;
                        // `FillPortPhaseThreads` also fills null cable ids with the group cable,
                        // so the cable id read after it from the last required thread is set.
                        List<ElPhaseThread> finalThreads = FillPortPhaseThreads(port, reqPhThr);

                        if (finalThreads.Count != 0)
                        {
                            // Only bridge segments that are trace segments carry threads; a
                            // non-null pair is kept for the later cable split.
                            foreach (DijkstraTraceBridge bridge in way.bridges)
                            {
                                var segment = bridge.Segment as ITraceSegment;
                                if (segment != null)
                                {
                                    SegmentGroupContainerPair pair =
                                        segment.Content<WireTraceSegmentData>().AppendThreads(finalThreads, Group.AcId);
                                    if (pair != null) _segPairs.Add(pair);
                                }
                            }

                            GlobalId id = reqPhThr.Last().CabelId;
                            GetSupplyCablesCashe(objTemp.MainAcadNodeOwner.AcId).AppendCable(id);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Selects the required threads that belong to `port`, and as a side effect assigns the
        /// group's outgoing cable to threads with no cable id; the port must have a parent object.
        /// </summary>
        List<ElPhaseThread> FillPortPhaseThreads(IAcadObject port, List<ElPhaseThread> requiredPhaseThreads)
        {
            if (port.ParentObject == null)
            {
                throw new ArgumentException("Incorrect port: " + port.TitleName);
            }

            var result = new List<ElPhaseThread>();

            foreach (ElPhaseThread th in requiredPhaseThreads)
            {
                if (th.CabelId.IsNull)
                {
                    th.CabelId = _groupOut.AcId;
                }

                // A thread on this very cable is taken when its source is the port's parent, or
                // when its source is another section port whose master cable (group cable if null)
                // differs from the thread's cable.
                if (th.CabelId == port.AcId)
                {
                    if (th.SourceId == port.ParentObject.AcId)
                    {
                        result.Add(th);
                        continue;
                    }
                    var source = _currentNet.OpenObject(th.SourceId) as ISectionPort;
                    if (source != null)
                    {
                        GlobalId secondCab = source.MasterCableId;
                        if (secondCab.IsNull) secondCab = _groupOut.AcId;
                        if (th.CabelId != secondCab)
                        {
                            result.Add(th);
                            continue;
                        }
                    }
                }

                // Otherwise the thread must come from the port's parent, and that parent must be a
                // section port whose master cable (group cable if null) equals the thread's cable.
                // For example, parent master null with the thread on the group cable gives a
                // match.
                if (th.SourceId != port.ParentObject.AcId) continue;

                var sectionPort = port.ParentObject as ISectionPort;
                if (sectionPort != null)
                {
                    var mastCab = sectionPort.MasterCableId;
                    if (mastCab.IsNull) mastCab = _groupOut.AcId;

                    if (mastCab == th.CabelId)
                    {
                        result.Add(th);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the cache entry for the id, creating and storing an empty one on first use, so
        /// callers never get null.
        /// </summary>
        ElSupplyCableCashe GetSupplyCablesCashe(GlobalId id)
        {
            if (_supplyCabelCashe.IndexOfKey(id) == -1)
            {
                var cashe = new ElSupplyCableCashe { AcId = id };
                _supplyCabelCashe.Add(id, cashe);
                return cashe;
            }
            return _supplyCabelCashe[id];
        }

        /// <summary>
        /// Requires `RootItem`; the walk starts with an empty record that collects segments until
        /// the first fork or change.
        /// </summary>
        public void BuildTraceCashe()
        {
            TraceCashe.Clear();
            var rootRecord = new TraceCasheRecord(new List<ScsSegmentCable>());

            BuildNextTraceName(RootItem, rootRecord);
        }

        /// <summary>
        /// Walks the tree depth-first, extending the current record with consecutive cable segments
        /// and flushing it to the cache when a fork, a leaf, an already named segment or a segment
        /// that compares unequal ends the run.
        /// </summary>
        void BuildNextTraceName(EtConnNetItem thisItem, TraceCasheRecord rootRecord)
        {
            // At a fork, the forking cable's segment ends the current record, and every child
            // branch then starts from one new shared record.
            if (thisItem.Children.Count > 1)
            {
                if (thisItem is ElGroupCable elGr &&
                    elGr.ItemObject is ITraceSegment traceSeg &&
                    traceSeg.IsNamedProcessed == false)
                {
                    traceSeg.IsNamedProcessed = true;
                    rootRecord.Segments.Add(traceSeg);
                }

                AddToCashe(rootRecord);
                GoNextTraceSegments(thisItem, new TraceCasheRecord(new List<ScsSegmentCable>()));
                return;
            }

            if (thisItem is ElGroupCable elGroupCable)
            {
                if (elGroupCable.ItemObject is not ITraceSegment traceSegment)
                {
                    return;
                }

                // A segment already named in this walk is not added again; the record so far is
                // flushed and its children start fresh.
                if (traceSegment.IsNamedProcessed)
                {
                    AddToCashe(rootRecord);
                    GoNextTraceSegments(elGroupCable, new TraceCasheRecord(new List<ScsSegmentCable>()));
                    return;
                }
                traceSegment.IsNamedProcessed = true;

                var newRecord = new TraceCasheRecord(traceSegment);

                // Whether the segment extends the current record is decided by `TraceCasheRecord`
                // equality between a record built for that segment and the current one.
                if (newRecord.Equals(rootRecord))
                {
                    rootRecord.Segments.Add(traceSegment);
                    GoNextTraceSegments(elGroupCable, rootRecord);
                    return;
                }

                AddToCashe(rootRecord);
                newRecord.Segments.Add(traceSegment);
                GoNextTraceSegments(elGroupCable, newRecord);
            }
            else
            {
                // A non-cable leaf ends the run; a non-cable item with children passes the current
                // record down unchanged.
                if (thisItem.Children.Count == 0)
                {
                    AddToCashe(rootRecord);
                    return;
                }
                GoNextTraceSegments(thisItem, rootRecord);
            }
        }

        void GoNextTraceSegments(EtConnNetItem thisItem, TraceCasheRecord prevItem)
        {
            foreach (EtConnNetItem item in thisItem.Children)
            {
                BuildNextTraceName(item, prevItem);
            }
        }

        /// <summary>
        /// Empty records are dropped, so runs that held no segment never reach `TraceCashe`.
        /// </summary>
        void AddToCashe(TraceCasheRecord rootRecord)
        {
            if (rootRecord.Segments.Count > 0)
            {
                TraceCashe.Add(rootRecord);
            }
        }
    }
}
