/*
 * Manages control-cable links between objects that implement IControlPortObject. A modal wizard
 * loop lets the user pick a master object and add connections from one of its ports to a slave
 * panel on another object. Connections can also be listed or removed. TraceWires auto-routes every
 * control cable along trace segments using Dijkstra shortest paths. The wizard state in
 * _wizardOpened and _masterId is shared by ShowWizard, ShowControlCableMater, ResetWizard and the
 * private selection helpers, and _masterId persists between wizard sessions until it is reset or
 * found invalid. TraceWires first wipes and regroups trace data through InitTraceData, then runs
 * searches per joint and appends cable segments to the traversed traces.
 */
namespace Prisarix.ObjectLib.WireCommon.Traces.Wire.DbControlWire
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using JetBrains.Annotations;
    using Prisarix.Acad;
    using Prisarix.Acad.Interop.NativeComponent;
    using Prisarix.Acad.Net;
    using Prisarix.CAE;
    using static Prisarix.CAE.ElGroupCable;
    using Prisarix.CAE.Localization;
    using Prisarix.Common.Nets;
    using Prisarix.Et;
    using Prisarix.ModuleBase;
    using Prisarix.ObjectLib.WireCommon.BuildingModel;
    using Prisarix.ObjectLib.WireCommon.CaeFider.GroupRouter;
    using Prisarix.ObjectLib.WireCommon.Db.Localization;
    using Prisarix.Platform;
    using Prisarix.Platform.FormExtension;
    using Prisarix.Platform.Localization;
    using Prisarix.Platform.PlatformIfaces;
    using Prisarix.SCS;
    using Prisarix.Studio;
    using Prisarix.Studio.Tree;
    using Prisarix.Utils;

    /// <inheritdoc cref="IScsControlCableMaster" />
    [Component]
    public sealed class ScsControlCableMaster : CwComponent, IScsControlCableMaster
    {
        private readonly IAcadArxService _acadArxService;
        private readonly ICanalWireTracer     _canalWireTracer;
        private readonly IScaledSelectionService     _scaledSelectionService;
        private readonly IDialogStack     _dialogStack;
        private readonly IMessageBox      _messageBox;
        private readonly IEngProjectService      _engProjectService;
        private readonly IAcadNetFactory      _netFactory;
        /// <summary>
        /// Re-entry guard: set only once the project check passes, and cleared in the finally block
        /// of ShowWizard.
        /// </summary>
        private          bool             _wizardOpened;
        /// <summary>
        /// Id of the remembered master object; default means none. It outlives a wizard session and
        /// is cleared when the object no longer opens as a live control-port node.
        /// </summary>
        private          GlobalId         _masterId;

        public ScsControlCableMaster(
            IAcadArxService acadArxService,
            ICanalWireTracer     canalWireTracer,
            IScaledSelectionService     scaledSelectionService,
            IDialogStack     dialogStack,
            IMessageBox      messageBox,
            IEngProjectService      engProjectService,
            IAcadNetFactory      netFactory)
        {
            // Every dependency is checked before any field is assigned, so a half-built instance
            // is never left behind.
            Guard.ThrowIf.Argument.IsNull(acadArxService,     nameof(acadArxService));
            Guard.ThrowIf.Argument.IsNull(canalWireTracer,    nameof(canalWireTracer));
            Guard.ThrowIf.Argument.IsNull(scaledSelectionService,    nameof(scaledSelectionService));
            Guard.ThrowIf.Argument.IsNull(dialogStack,    nameof(dialogStack));
            Guard.ThrowIf.Argument.IsNull(messageBox,     nameof(messageBox));
            Guard.ThrowIf.Argument.IsNull(engProjectService,     nameof(engProjectService));
            Guard.ThrowIf.Argument.IsNull(netFactory,     nameof(netFactory));

            _acadArxService     = acadArxService;
            _canalWireTracer    = canalWireTracer;
            _scaledSelectionService    = scaledSelectionService;
            _dialogStack    = dialogStack;
            _messageBox     = messageBox;
            _engProjectService     = engProjectService;
            _netFactory     = netFactory;
        }

        /// <inheritdoc />
        public Predicate<IItem> TreeFilter { get; set; }

        /// <inheritdoc />
        public void ShowWizard()
        {
            // A second call while a session is running only shows a message and leaves that
            // session untouched.
            if (_wizardOpened)
            {
                _messageBox.Show(
                    LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.WindowAlreadyOpenedCaption),
                    PlatformLocalizationDictionary.CommonMessage);
                
                return;
            }

            try
            {
                // Outside a project page only a console message is written; the flag was never
                // set, so the finally block merely keeps it false.
                if (_engProjectService.isCurrentPageInProject() == false)
                {
                    _acadArxService.acadConsoleWrite(LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.EditingOnlyInProjectIsEnabled));
                    return;
                }
                _wizardOpened = true;

                // One net is created per session and reused by every loop pass, so changes made in
                // it accumulate until SaveMeModifiedObjects is called.
                var net = _netFactory.NewNet();

                // Each pass re-reads the master, because it may have been deleted meanwhile, then
                // shows a fresh modal form and acts on the user's choice. The loop ends only on
                // Close or an exception.
                while (true)
                {
                    var masterObject = GetMasterObject(net);
                    WizardAction action;
                    IAcadObject portObject;
                    using (var borderWizard = new ControlCableWizardForm(this))
                    {
                        borderWizard.SetFilter(TreeFilter);
                        borderWizard.SetData(masterObject);
                        // Blocks until the form closes; the action and the chosen port are read
                        // before the form is disposed.
                        borderWizard.ShowDialogOnOwner(_dialogStack);
                        
                        action = borderWizard.WizardAction;
                        portObject = borderWizard.PortObject;
                    }

                    switch (action)
                    {
                        case WizardAction.Close:
                            // Pending changes are saved on close; SelectMaster changes only
                            // _masterId, so nothing is saved on that branch.
                            net.ModelObjects.SaveMeModifiedObjects();
                            return;

                        case WizardAction.SelectMaster:
                            // The next pass picks up the new _masterId through GetMasterObject,
                            // which validates it.
                            SelectMasterObject();
                            break;

                        case WizardAction.AddConn:
                            AddConnection(net, masterObject, portObject);
                            net.ModelObjects.SaveMeModifiedObjects();
                            break;

                        default:
                            // Any unlisted action value throws; the finally block still clears the
                            // flag.
                            throw new ArgumentOutOfRangeException();
                    }
                }
            }
            finally
            {
                // Runs on every exit path, including the early return and exceptions, so the
                // wizard can be opened again.
                _wizardOpened = false;
            }
        }

        public void ResetWizard()
        {
            // The next session then starts without a master until one is picked or passed in.
            _masterId       = default;
        }

        /// <summary>
        /// Returns the remembered master only if it opens as an AcadNode that implements
        /// IControlPortObject and is still alive. In every other case it forgets _masterId and
        /// returns null.
        /// </summary>
        [CanBeNull]
        private AcadNode GetMasterObject(IAcadNet net)
        {
            if (_masterId.IsNull)
                return null;

            // Проверка на случай удаления сущности.
            var master = net.OpenObject(_masterId) as AcadNode;
            // A null from OpenObject and a node of another kind both end up as null here.
            if (master is not IControlPortObject)
                master = null;

            if (master == null)
            {
                _masterId = default;
                return null;
            }
            
            // An object can still be opened yet no longer be alive, so this is checked separately.
            if (master.IsObjectAlive == false)
            {
                _masterId = default;
                return null;
            }

            return master;
        }

        /// <inheritdoc />
        public void ShowControlCableMater(GlobalId objId)
        {
            // Preselects the given object as master; if it fails the checks in GetMasterObject, it
            // is dropped on the first pass.
            _masterId = objId;
            ShowWizard();
        }

        /// <summary>
        /// Prompts for an object in the drawing. A cancelled or empty pick keeps the previous
        /// master. The pick is not validated here; GetMasterObject does that on the next pass.
        /// </summary>
        private void SelectMasterObject()
        {
            var selectedObjData = _scaledSelectionService.SelectWo($"\n{LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.SelectObject)}");
            if (selectedObjData.IsNull)
                return;

            _masterId = selectedObjData;
        }

        /// <summary>
        /// Creates an ElControlPort under the chosen port object and an ElControlPanel under a
        /// user-picked object, then makes the panel the port's slave. It returns early if the
        /// master or port is null, the pick is cancelled, the picked object is not an
        /// IControlPortObject, or either creation yields null.
        /// </summary>
        private void AddConnection(IAcadNet net, IAcadObject masterObject, IAcadObject portObject)
        {
            if (masterObject is null)
                return;

            if (portObject is null)
                return;

            var selectedObjData = _scaledSelectionService.SelectWo($"\n{LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.SelectObject)}");
            if (selectedObjData.IsNull)
                return;

            var selectedObject = net.OpenObject(selectedObjData);
            if (selectedObject is not IControlPortObject)
                return;

            // The port is created through the factory of the port object's own net, on that
            // object's paper.
            var controlPort = ((INetObject)portObject).Net.ObjectFactory.CreateDo(typeof(ElControlPort), portObject.AcId.paperId) as ElControlPort;
            if (controlPort is null)
                return;

            controlPort.TitleName = LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.PortNames);

            portObject.AddChild(controlPort);

            // The panel is created in the picked object's net and on its paper, which may differ
            // from the port's.
            var slavePanel = ((INetObject)selectedObject).Net.ObjectFactory.CreateDo(typeof(ElControlPanel), selectedObject.AcId.paperId) as ElControlPanel;
            if (slavePanel is null)
                return;

            selectedObject.AddChild(slavePanel);

            // Linking happens after both objects are attached to their parents. Both are then
            // marked modified, so the save in ShowWizard persists them.
            controlPort.AddSlave(slavePanel);

            controlPort.Modify();
            slavePanel.Modify();
        }

        /// <inheritdoc />
        public void RemConnection(ElControlPort selectedPort)
        {
            if (selectedPort is null)
                return;

            // Slave panels are collected before the links are removed. Each panel's parent is then
            // marked modified before the panel is deleted, and the same is done for the port.
            var slavePanels = selectedPort.GetChildren<ElControlPanel>()
                                          .Concat(new[] { selectedPort.SlavePanel }.OfType<ElControlPanel>())
                                          .Distinct()
                                          .ToList();

            // Distinct keeps a panel that is both a child and the SlavePanel from being deleted
            // twice. The list is built before this call because SlavePanel is read while building
            // it.
            selectedPort.RemoveAll();

            foreach (var slavePanel in slavePanels)
            {
                // The cast throws InvalidCastException if an ElControlPanel is not an AcadObject.
                var obj = (AcadObject)slavePanel;

                // The parent is marked modified before the child is deleted, while ParentObject
                // can still be read.
                obj.ParentObject?.Modify();

                obj.Delete();
                obj.Modify();
            }

            selectedPort.ParentObject?.Modify();

            selectedPort.Delete();
            selectedPort.Modify();
        }

        /// <inheritdoc />
        public List<ElControlConnection> GetConnections(IAcadObject obj, bool isRecursive)
        {
            var result = new List<ElControlConnection>();

            if (obj is null)
                return result;

            foreach (var port in obj.GetChildren<ElControlPort>())
            {
                result.Add(new ElControlConnection(port, true));
            }

            foreach (var port in obj.GetChildren<ElControlPanel>()
                                    .Select(slave => slave.Master)
                                    .OfType<ElControlPort>())
            {
                if (port.MainAcadNodeOwner != null)
                {
                    result.Add(new ElControlConnection(port, false));
                }
            }

            if (isRecursive)
            {
                foreach (var o in obj.GetChildren<IAcadObject>())
                {
                    result.AddRange(GetConnections(o, true));
                }
            }

            return result;
        }

        public void TraceWires(IAcadNet net)
        {
            // Unlike the wizard helpers, a null net throws here.
            Guard.ThrowIf.Argument.IsNull(net, nameof(net));

            // Must run before any routing: it clears Acad CONTROL cables from all wire trace
            // segments and groups ports by their owner node.
            var paperNet = InitTraceData(net);

            // Initialized once; every DoDijkstra call below reuses it, each with different filter
            // settings.
            net.DijkstraAlgorithm.Initialize();
            
            // A single filter instance is shared by all searches; CurrentPort and FilterObject are
            // reassigned before each DoDijkstra call.
            var wireBlockerFilter =  new WireBlockerDijkstraFilter(net, null);
            foreach (var sectionData in paperNet)
            {
                // The owner's ScsFloorContour is passed as the filter object for the first search
                // of each wave.
                var eContour = sectionData.Key.GetContour<ScsFloorContour>();

                foreach (var subNode in sectionData.Key.GetSubNodes())
                {
                    // Only joint sub-nodes can be search sources, so the whole routing sequence
                    // runs once per joint of the owner.
                    if (subNode is not IJointObject joint)
                        continue;

                    // Сначала прокладка кабеля произойдет до ближайшей не закрытой кабелем розетки.
                    var firstPair = sectionData.Value.Where(controlPort => wireBlockerFilter.IsBlockedPort(controlPort) == false);
                    // Потом все остальные.
                    var secondPair = sectionData.Value.Where(wireBlockerFilter.IsBlockedPort);
                    
                    // With no current port, all unblocked ports are routed from one search. Ports
                    // that fail get a single retry with a null filter object. Example: three
                    // unblocked ports where one fails; the retry search routes only that one.
                    wireBlockerFilter.CurrentPort = null;
                    var nextWave = DoDijkstraForJoint(net, eContour, joint, sectionData.Key, firstPair, wireBlockerFilter);
                    if (0 < nextWave.Count)
                    {
                        DoDijkstraForJoint(net, null, joint, sectionData.Key, nextWave, wireBlockerFilter);
                    }
                    
                    // Both queries are deferred, so IsBlockedPort is evaluated only when each
                    // query is enumerated; secondPair is therefore evaluated after the unblocked
                    // ports have been routed.
                    foreach (var port in secondPair)
                    {
                        // Each blocked port is routed alone, with CurrentPort set to it and with
                        // its own search. If it fails, it gets a contour-free retry.
                        wireBlockerFilter.CurrentPort = port;
                        nextWave = DoDijkstraForJoint(net, eContour, joint, sectionData.Key, new[]{port}, wireBlockerFilter);
                        foreach (var port1 in nextWave)
                        {
                            DoDijkstraForJoint(net, null, joint, sectionData.Key, new[]{port1}, wireBlockerFilter);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs one search from the joint using the given filter object. For each port it then
        /// resets the trace list and the extra length taken from mainObj, and tries to route the
        /// port. Ports that could not be routed are returned as the next wave.
        /// </summary>
        [NotNull]
        private static List<ElControlPort> DoDijkstraForJoint(IAcadNet net, object filteredObject, IDijkstraJoint joint, IAcadObject mainObj,
                                                              IEnumerable<ElControlPort> controlPorts, WireBlockerDijkstraFilter wireBlockerDijkstraFilter)
        {
            wireBlockerDijkstraFilter.FilterObject = filteredObject;
            
            var dijkstraResult = net.DijkstraAlgorithm.DoDijkstra(joint, wireBlockerDijkstraFilter);

            var nextWave = new List<ElControlPort>();
            foreach (var controlPort in controlPorts)
            {
                // Cleared even when routing later fails, so a failed port keeps no stale traces.
                controlPort.TraceList.Clear();
                
                // The value is assigned, not added, so a retried port does not accumulate extra
                // length; AutoTracePort then adds the slave owner's extra length.
                controlPort.AddCableLength = CableInfoService.GetAddLength(mainObj);

                if (AutoTracePort(controlPort, dijkstraResult) == false)
                    nextWave.Add(controlPort);
            }

            return nextWave;
        }

        /// <summary>
        /// Returns true when the slave panel has no owner node, since there is nothing to route, or
        /// when at least one way exists. Returning false sends the port to the next wave.
        /// </summary>
        private static bool AutoTracePort(ElControlPort port, DijkstraResult result)
        {
            var mainWire = port.SlavePanel?.MainAcadNodeOwner as AcadNode;
            if (mainWire is null)
                return true;

            // Трассировка кабеля.
            bool isTraced = false;
            
            foreach (var way in mainWire.GetSubNodes()
                                  .OfType<IJointObject>()
                                  .Select(result.GetWay)
                                  .Where(way => way.IsExist()))
            {
                // AutoRouteWay clears the port's lists on each call, so the port keeps the traces
                // and cables of the last way found.
                AutoRouteWay(port, way);
                isTraced = true;
            }

            // Added even when no way was found; the next wave reassigns the base value first.
            port.AddCableLength += CableInfoService.GetAddLength(mainWire);
            
            return isTraced;
        }

        /// <summary>
        /// Прокладывает кабель, выделяя его в соответствии с типом
        /// </summary>
        private static void AutoRouteWay(ElControlPort port, DijkstraShotestWay way)
        {
            // Cброс вспомогательного пути.
            port.TraceList.Clear();
            // The cable segment list is rebuilt from scratch together with TraceList.
            port.CableSegList.Clear();

            // The length sums every trace along the way, including traces whose real trace is not
            // an SCS wire trace; only SCS wire traces receive a cable.
            double totalLength = 0;
            var wireTraces = way.bridges
                                .Select(bridge => bridge.Segment)
                                .OfType<ITraceSegment>();
            foreach (var trace in wireTraces)
            {
                totalLength += trace.Length;

                if (trace.RealTrace is not IScsWireTraceSegment wireTrace)
                    continue;

                var cable = port.Db;
                
                // Добавление кабеля
                port.TraceList.Add(trace);
                // Each SCS segment gets a CONTROL cable record for the Acad application. The
                // record refers back to this port by its AcId and carries the port's Db cable,
                // count and marking.
                var cableData = new CableSettings
                                {
                                    AppType   = ApplicationTypeEnum.Acad,
                                    ConType   = CableTypeEnum.CONTROL,
                                    SegId     = trace.SegmentId,
                                    OutId     = default,
                                    MasterId  = ((IAcadObject)port).AcId,
                                    Cable     = cable,
                                    CableCount = port.CableCount,
                                    CabelMarking = port.Marking
                                };
                
                // The returned segment cable is kept on the port, and the trace is marked modified
                // so the change is saved.
                var cableSegment = wireTrace.AppendCable(cableData);
                port.CableSegList.Add(cableSegment);
                ((IAcadObject)wireTrace).Modify();
            }

            // The sum is divided by 1000 and rounded to two places; for example, 12345.6 gives
            // 12.35.
            port.CableLength = Math.Round(totalLength / 1000.0, 2);
            
            port.Modify();
        }

        /// <summary>
        /// Single pass over all nodes. Every SCS wire trace segment has its Acad CONTROL cables
        /// cleared, and each ElControlPort is grouped under its owning AcadNode. Ports without such
        /// an owner are skipped, and each list keeps node order.
        /// </summary>
        [NotNull]
        private static Dictionary<AcadNode, List<ElControlPort>> InitTraceData(IAcadNet net)
        {
            var opticalSections = new Dictionary<AcadNode, List<ElControlPort>>();
            foreach (var subNode in net.Nodes)
            {
                if (subNode is IScsWireTraceSegment segment)
                    segment.Clear(ApplicationTypeEnum.Acad, CableTypeEnum.CONTROL);

                if (subNode is not ElControlPort controlPort)
                    continue;

                if (controlPort.MainAcadNodeOwner is not AcadNode mainObj)
                    continue;

                if (opticalSections.TryGetValue(mainObj, out var subNodes) == false)
                {
                    subNodes = new List<ElControlPort>();
                    opticalSections.Add(mainObj, subNodes);
                }

                subNodes.Add(controlPort);
            }

            return opticalSections;
        }

        /// <inheritdoc />
        public EtConnGroupNet BuildConnNet(IAcadNode obj)
        {
            var net = new BoardConnGroupNet(obj.GetChildrenRecursively<IConnNetObject>()
                                               .Select(c => c.BuildConnNet())
                                               .OfType<ElGroupNet>(), _canalWireTracer, CwPlatform.ResolveNotNull<Prisarix.CAE.Db.DatabaseProxyComponent.IDatabaseProxyComponent>())
            {
                CabelRecordType = typeof(ElThreadedCable)
            };

            var root = new ElGroupDevice(null)
            {
                Text       = obj.GetFullTitleName("."),
                ItemColor  = CwColors.DimGray,
                ItemImage  = obj.Image,
                ItemObject = obj,
                PropertyObject = obj
            };
            root.BuildControlNet(obj);
            net.RootItem = root;

            return net;
        }

        /// <summary>
        /// The outcome of one wizard form pass, handled by the switch in ShowWizard.
        /// </summary>
        public enum WizardAction
        {
            /// <summary>
            ///     Закрыть.
            /// </summary>
            Close,

            /// <summary>
            ///     Выбрать объект.
            /// </summary>
            SelectMaster,

            /// <summary>
            ///     Добавить
            /// </summary>
            AddConn
        }
    }
}
