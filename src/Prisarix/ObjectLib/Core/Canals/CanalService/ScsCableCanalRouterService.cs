/*
 * Lays, removes and sets up cable canals on trace objects in the drawing, filling in the hooks of
 * the trace router base class. Initialize subscribes to object-creation notices, so each new trace
 * object gets a default ScsCanal child and an ScsTrace also gets a stored height. The canal
 * commands open one net, take ids from the current selection or from a user pick, and run a
 * per-trace action through ApplyActionToTraceObjects; highlighting is reset when they finish. The
 * IsPlanSelection and IsVerticalUgoChanged flags, which the base class shares, decide whether a
 * command loops for another pass. Vertical traces take the canal data, and their structure
 * segments recopy the parent canal when the rules in NeedRecopyCanalFromParent allow it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Events;
using Prisarix.Acad.FloatingPropertyPage;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Module;
using Prisarix.Acad.Net;
using Prisarix.Acad.Objects;
using Prisarix.Acad.ObjectService;
using Prisarix.Acad.ObjectsStuff;
using Prisarix.CAE;
using Prisarix.CAE.Module;
using Prisarix.CAE.Module.EventReactor;
using Prisarix.CAE.Module.TraceRouter;
using Prisarix.Extensions;
using Prisarix.ModuleBase;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.SCS;
using Prisarix.Settings;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using Prisarix.ObjectLib.WireCommon.Canals;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbJointUnits;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Traces.Trace;
using Guard;

namespace Prisarix.ObjectLib.Core.Canals.CanalService
{
    /// <summary>
    /// Служба созСаСния кабСльных ССанала
    /// </summary>
    [Component]
    public sealed class ScsCableCanalRouterService : TraceRouterService, IScsCableCanalRouterService, IEmptyTraceCanalCreatorService
    {
        /// <summary>
        /// Its ObjectsCreated event is subscribed in Initialize and is the route by which newly
        /// created traces get their default canal.
        /// </summary>
        private readonly IObjectCreatorNotifier _objectCreatorNotifier;
        private readonly ISettingsService _settingsService;
        private readonly IAcadLayerService _acadLayerService;
        private readonly ICaeHeightManager _caeHeightManager;
        private readonly IUgoObjectInstaller _ugoObjectInstaller;
        private readonly IWoObjectFactory _woObjectFactory;
        /// <summary>
        /// Prompts the user for a set of objects when nothing is selected or when a later pass of a
        /// command needs a fresh pick.
        /// </summary>
        private readonly IScaledSelectionService _acadServicesScaledSelection;
        /// <summary>
        /// Set from the constructor's acadServicesLinkService1 argument; the
        /// acadServicesLinkService argument goes only to the base constructor.
        /// </summary>
        private readonly IAcadWoLinker _acadServicesLinkService;
        private readonly IAcadNetFactory _netFactory;
        private readonly ICwCadSelectionManager _cwCadSelectionManager;
        private readonly IMessageBox _messageBox;
        private readonly ICadSelectionService _cadSelectionService;
        private readonly IAcadObjectOpenService _acadObjectOpenService;
        /// <summary>
        /// Used in TrySetDataToVerticalTrace to try placing a drop canal in addition to the
        /// ordinary canal data.
        /// </summary>
        private readonly ITraceDropCanalSetter _traceDropCanalSetter;

        public ScsCableCanalRouterService(IWallsRouterJiggerTools wallRouterTools, IObjectCreatorNotifier objectCreatorNotifier, ICaeObjectHighlightService caeObjectHighlightService,
            ISettingsService settingsService, IAcadLayerService acadLayerService, ICaeHeightManager caeHeightManager, IUgoObjectInstaller ugoObjectInstaller,
            IAcadTraceManager acadTraceManager, IWoObjectFactory woObjectFactory, IGeneralEventReactor generalEventReactor, ICaeObjectHighlightService highlightService,
            IAcadDBSetter acadDBSetter, IAcadWoLinker acadServicesLinkService, IWoHLGraphIterator woHLGraphIterator, IWoFactory acadServicesWoFactory,
            IScaledSelectionService acadServicesScaledSelection, IEngProjectService engProjectService, IAcadWoLinker acadServicesLinkService1, IAcadNetFactory netFactory,
            ICwCadDocService docService, IAcadEventChecker eventChecker, ICwCadSelectionManager cwCadSelectionManager, IFittingCreatorFactory fittingCreatorFactory, IMessageBox messageBox,
            ICadSelectionService cadSelectionService, IAcadObjectOpenService acadObjectOpenService, ITraceDropCanalSetter traceDropCanalSetter) :
            base(wallRouterTools, generalEventReactor, woObjectFactory, caeObjectHighlightService, acadDBSetter, acadServicesLinkService, woHLGraphIterator, acadServicesWoFactory,
                acadServicesScaledSelection, engProjectService, netFactory, docService, eventChecker, cwCadSelectionManager, fittingCreatorFactory, acadTraceManager)
        {
            // Each dependency is checked for null, including those only passed to the base class;
            // any null throws before a field is stored.
            ThrowIf.Argument.IsNull(traceDropCanalSetter, nameof(traceDropCanalSetter));
            ThrowIf.Argument.IsNull(acadObjectOpenService, nameof(acadObjectOpenService));
            ThrowIf.Argument.IsNull(cadSelectionService, nameof(cadSelectionService));
            ThrowIf.Argument.IsNull(messageBox, nameof(messageBox));
            ThrowIf.Argument.IsNull(cwCadSelectionManager, nameof(cwCadSelectionManager));
            ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
            ThrowIf.Argument.IsNull(acadServicesLinkService1, nameof(acadServicesLinkService1));
            ThrowIf.Argument.IsNull(acadDBSetter, nameof(acadDBSetter));
            ThrowIf.Argument.IsNull(acadServicesLinkService, nameof(acadServicesLinkService));
            ThrowIf.Argument.IsNull(woHLGraphIterator, nameof(woHLGraphIterator));
            ThrowIf.Argument.IsNull(acadServicesWoFactory, nameof(acadServicesWoFactory));
            ThrowIf.Argument.IsNull(acadServicesScaledSelection, nameof(acadServicesScaledSelection));
            ThrowIf.Argument.IsNull(engProjectService, nameof(engProjectService));
            ThrowIf.Argument.IsNull(wallRouterTools, nameof(wallRouterTools));
            ThrowIf.Argument.IsNull(objectCreatorNotifier, nameof(objectCreatorNotifier));
            ThrowIf.Argument.IsNull(caeObjectHighlightService, nameof(caeObjectHighlightService));
            ThrowIf.Argument.IsNull(settingsService, nameof(settingsService));
            ThrowIf.Argument.IsNull(acadLayerService, nameof(acadLayerService));
            ThrowIf.Argument.IsNull(caeHeightManager, nameof(caeHeightManager));
            ThrowIf.Argument.IsNull(ugoObjectInstaller, nameof(ugoObjectInstaller));
            ThrowIf.Argument.IsNull(acadTraceManager, nameof(acadTraceManager));
            ThrowIf.Argument.IsNull(woObjectFactory, nameof(woObjectFactory));
            ThrowIf.Argument.IsNull(generalEventReactor, nameof(generalEventReactor));
            ThrowIf.Argument.IsNull(highlightService, nameof(highlightService));
            _objectCreatorNotifier = objectCreatorNotifier;
            _settingsService = settingsService;
            _acadLayerService = acadLayerService;
            _caeHeightManager = caeHeightManager;
            _ugoObjectInstaller = ugoObjectInstaller;
            _woObjectFactory = woObjectFactory;
            _acadServicesScaledSelection = acadServicesScaledSelection;
            _acadServicesLinkService = acadServicesLinkService1;
            _netFactory = netFactory;
            _cwCadSelectionManager = cwCadSelectionManager;
            _messageBox = messageBox;
            _cadSelectionService = cadSelectionService;
            _acadObjectOpenService = acadObjectOpenService;
            _traceDropCanalSetter = traceDropCanalSetter;
        }

        /// <summary>
        /// Until this runs, created traces get no default canal, because TraceCreated is reached
        /// only through this subscription.
        /// </summary>
        public override void Initialize()
        {
            _objectCreatorNotifier.ObjectsCreated += TraceCreated;
        }

        /// <summary>
        /// Команда СоздаСт трассу
        /// ОтличаСтся тСм, ΡΡ‚ΠΎ сохраняСт послСдний Ρ‚ΠΈΠΏ кабСля
        /// </summary>
        /// <param name="canalRouteOptions">ВСущий кабСль для трассы, Ссли пустой </param>
        /// <param name="floatingWnd">ОказныС свойства для трассы</param>
        public void TraceRouteTwoObjectsCommand(ITraceDataSetter canalRouteOptions, FloatingPropertyPage floatingWnd)
        {
            // Uses the generic base routine with ScsTrace as the trace type for the two-object
            // route.
            TraceRouteTwoObjectsCommandT<ScsTrace>(canalRouteOptions, floatingWnd);
        }

        /// <summary>
        /// Called after a canal is laid so the current canal choice is added to the list of used
        /// canals.
        /// </summary>
        protected override void AfterRouteSetCurrentOption()
        {
            CanalOptions.Instance.AddCurrentToUsedCanal();
        }

        /// <summary>
        /// Takes the canals off the picked traces: every trace of the current selection (or, with
        /// nothing selected, of the set the user picks) gets a fresh default canal in place of its
        /// own, and what hung under the old canal moves onto the new one.
        /// </summary>
        public void UnrouteCanal()
        {
            // One net is shared by every trace touched in this call.
            var net = _netFactory.NewNet();
            try
            {
                IReadOnlyList<GlobalId> ids = _cadSelectionService.GetSelectedGlobalIds();
                if (ids.Count == 0)
                {
                    // A cancelled pick gives null, which becomes an empty list, so no trace is
                    // changed.
                    ids = _acadServicesScaledSelection.SelectWoSet(
                        $"\n{WireCommonLocalizationDictionary.SWIRE_TRACE_SEGMENT.GetLocalizedString()}") ?? Array.Empty<GlobalId>();
                }
                RemoveCanalFromTraceToTraceObjects(net, ids);
            }
            catch (Exception exp)
            {
                // Errors are logged and not rethrown, so a failure on one id stops the rest of the
                // loop but ends the command quietly.
                ExceptionLogger.Log(exp);
            }
            finally
            {
                // Runs on success, failure and cancel alike, so highlights added during removal
                // never stay on screen.
                HighlightService.Reset();
            }
        }

        private void RemoveCanalFromTraceToTraceObjects(IAcadNet net, IReadOnlyList<GlobalId> ids)
        {
            foreach (var id in ids)
            {
                // ApplyActionToTraceObjects hands over only trace objects, so the cast to
                // ITraceObject is expected to succeed here.
                ApplyActionToTraceObjects(id, t => RemoveCanalFromTrace(t as ITraceObject), net);
            }
        }

        /// <summary>
        /// The trace is passed as ITraceObject; afterwards the setter's data is stored as the last
        /// used data for later commands.
        /// </summary>
        public override void SetDataToTrace(IAcadNode traceWo, ITraceDataSetter canalDataSetter)
        {
            canalDataSetter.SetDataToTrace(traceWo as ITraceObject);
            LastUsedCanalOptions.Instance.AddData(canalDataSetter.SetLastUsedData);
        }

        public void RouteCanalCommand(ITraceDataSetter canalDataSetter, FloatingPropertyPage floatingWindow)
        {
            var net = _netFactory.NewNet();
            // The first pass uses what is already selected; every later pass forces a new pick.
            var isFirstCommand = true;
            try
            {
                do
                {
                    // Cleared before each pass; if the pass ends with it set, the user broke off
                    // the pick to take parameters from a trace on the plan.
                    IsPlanSelection = false;
                    RouteCanal(net, canalDataSetter, isFirstCommand);
                    isFirstCommand = false;
                    if (IsPlanSelection)
                    {
                        // The selection is read before SetParamsFromTrace and handed back through
                        // SetObjectsSs afterwards, so the next pass's pick starts with the same
                        // objects.
                        var ids = _cadSelectionService.GetSelectedGlobalIds();
                        SetParamsFromTrace(canalDataSetter, floatingWindow);
                        _cwCadSelectionManager.SetObjectsSs(ConvertObjectIds(ids));
                    }
                } while (IsPlanSelection);
            }
            catch (Exception exp)
            {
                ExceptionLogger.Log(exp);
            }
            finally
            {
                // Clears the highlights that SetDataAndHighlight added across all passes.
                HighlightService.Reset();
            }
        }

        /// <summary>
        /// One pass of the canal command: the canal of the setter goes onto the picked traces. On
        /// the first pass the traces already selected in the drawing are taken; otherwise, or with
        /// nothing selected, the user picks a set (a selection restored after a plan pick stays in
        /// it). A pick broken off by the floating window's plan-selection button lays nothing.
        /// </summary>
        private void RouteCanal(IAcadNet net, ITraceDataSetter canalDataSetter, bool isFirstCommand)
        {
            // For example, on the second pass the list starts empty, so the user is always
            // prompted even if something is selected.
            IReadOnlyList<GlobalId> ids = isFirstCommand
                ? _cadSelectionService.GetSelectedGlobalIds()
                : Array.Empty<GlobalId>();
            if (ids.Count == 0)
            {
                ids = _acadServicesScaledSelection.SelectWoSet(
                    $"\n{WireCommonLocalizationDictionary.SWIRE_TRACE_SEGMENT.GetLocalizedString()}", false) ?? Array.Empty<GlobalId>();
                // The plan pick interrupted this pick, so nothing is laid; the caller runs another
                // pass.
                if (IsPlanSelection)
                {
                    return;
                }
            }
            // No ids from the selection or the pick, so there is nothing to lay and the used-canal
            // list is left unchanged.
            if (ids.Count == 0)
            {
                return;
            }
            SetDataAndHighlightToTraceObjects(net, ids, canalDataSetter);
            AfterRouteSetCurrentOption();
        }

        public void RouteVerticalTracesCommand(ITraceDataSetter canalDataSetter, FloatingPropertyPage floatingWindow)
        {
            // The handler is bound only for this command, and the finally block removes it even
            // when an exception escapes, since this method has no catch.
            VerticalTraceOptions.Instance.VerticalUgoChanged += OnVerticalUgoChanged;
            try
            {
                do
                {
                    // Both flags are cleared per pass; the loop repeats while either flag ends up
                    // set.
                    IsVerticalUgoChanged = false;
                    IsPlanSelection = false;
                    RouteVerticalTraces(canalDataSetter);
                    if (IsPlanSelection)
                    {
                        SetParamsFromTrace(canalDataSetter, floatingWindow);
                        // A UGO change during the parameter pick triggers one more placement run
                        // at once, before the loop condition is checked.
                        if (IsVerticalUgoChanged)
                        {
                            RouteVerticalTraces(canalDataSetter);
                        }
                    }
                } while (IsVerticalUgoChanged || IsPlanSelection);
            }
            finally
            {
                VerticalTraceOptions.Instance.VerticalUgoChanged -= OnVerticalUgoChanged;
            }
        }

        protected override void OnInputNextSegmentVertex(Point3d pickedPoint)
        {
            var canalRouteOptions = CanalRouteOptions.Instance;
            // The flags pass along one step per picked vertex: the earlier end flag becomes the
            // start flag and the end flag takes the current option value.
            PrevPointInfo.LastUserPickPoint = pickedPoint;
            //Ρ„Π»агС-посрСдник для опрСдСлСния высоты наТатия Π½Π° ΠΎΠ±ΡŠΠ΅ΠΊΡ‚Π΅,
            //послС наТатия π= 1й раз 
            PrevPointInfo.UseObjectStartHeight = PrevPointInfo.UseObjectEndHeight; //пСрСносим Π½Π΅Π·Π° записанноС нСюзейного Π·Π½Π°Ρ‡Π΅Π½ΠΈΡ Π² Π½Π°Ρ‡Π°Π»ΡŒΠ½ΡƒΡŽ Ρ‚ΠΎΡ‡ΠΊΡƒ
            // For example, with the option on at the first pick and off at the second, after the
            // second pick the start flag is on and the end flag is off.
            PrevPointInfo.UseObjectEndHeight = canalRouteOptions.TakeHeightFromHObject;//запоминаСм сосСдняя настройка
        }

        /// <summary>
        /// Запасной вариант установки Ρ€Π°Ρ€ΡƒΡΡ‹ Π±Π΅Π· Ρ†Π΅ΠΏΠΈΡ ΠΈΠ· двусСгмСнтной трассы
        /// </summary>
        public List<GlobalId> InstallFittings(ITraceDataSetter cableCanalLaySettings, AcadTrace connector)
        {
            // With two or fewer vertices, or with fittings turned off, the whole connector gets
            // one canal and its own id is the only result.
            if (connector.GetVertexCount() <= 2 || !DrawTraceOptions.Instance.IsSetFitting)
            {
                SetCanal(connector.AcId, connector.Net, cableCanalLaySettings);
                return new List<GlobalId> { connector.AcId };
            }
            var prevPosInfo = new PointInfo();
            var resultObjectIds = new List<GlobalId>();
            var iterObjectIds = new List<GlobalId>();
            // Fills resultObjectIds with the created objects and iterObjectIds with the ids
            // visited; CheckSingleSegment then works on both lists.
            InstallFittingsIsSegment(prevPosInfo, cableCanalLaySettings, connector, resultObjectIds, connector.Net, iterObjectIds);
            CheckSingleSegment(connector.Net, resultObjectIds, iterObjectIds);
            return resultObjectIds;
        }

        protected override bool NeedFitting(List<AcadTrace> traces, Point3d jointPos)
        {
            // Fittings are requested at every joint, whatever traces meet there.
            return true;
        }

        protected override PointInfo ConnectSegmentWithPreviousPoint(GlobalId nextId, Point3d nextPoint,
            PointInfo prevPointInfo, IAcadNet net, ITraceDataSetter canalDataSetter, List<GlobalId> nodeIds)
        {
            // The canal goes onto the new segment before it is joined to the previous point, and
            // the canal choice is recorded as used once the join returns.
            SetCanal(nextId, net, canalDataSetter);
            var result = ConnectSegmentWithPrevPointInternal(nextId, nextPoint, prevPointInfo, net, nodeIds, canalDataSetter);
            CanalOptions.Instance.AddCurrentToUsedCanal();
            return result;
        }

        private void RemoveCanalFromTrace(ITraceObject traceNode)
        {
            // Objects that are not drawing nodes are skipped with no change.
            if (!(traceNode is IAcadNode))
            {
                return;
            }
            // The replacement canal is made on the same paper as the trace; if the factory gives
            // no ScsCanal, the trace keeps its canal.
            var canalSketch = traceNode.Net.ObjectFactory.CreateDo(typeof(ScsCanal), traceNode.AcId.paperId) as ScsCanal;
            if (canalSketch == null)
            {
                return;
            }
            canalSketch.CabelCanalName = WireCommonLocalizationDictionary.CableCanal.GetLocalizedString();
            // The title is copied from CanalNameText after the localized canal name is set.
            canalSketch.TitleName = canalSketch.CanalNameText;
            var canal = traceNode.GetChild<ScsCanal>();
            if (canal != null)
            {
                // The old canal's children move to the new canal before it is deleted, so nothing
                // that hung under it is lost.
                canal.MoveChildrenToOtherObject(canalSketch);
                canal.Delete();
            }
            traceNode.AddChild(canalSketch);
            // Saved before the segments copy the canal, so they read the new child canal.
            traceNode.Save();
            SetCanalToSegments(traceNode);
            // Vertical cable objects keep their current layer; every other trace is moved back to
            // the default trace layer.
            if (!(traceNode is ScsVerticalCableObject)) //высота для Π²Π΅Ρ€Ρ‚ΠΈΠΊΠ°Π»ΡŒΠ½Ρ‹Ρ… ΠΎΠ±ΡŠΠ΅ΠΊΡ‚ΠΎΠ² Ρƒ омоТСния δΠ²Π°ΠΉΠ½Ρ‹Π΅ 900 ΠΈ 2000
            {
                SetDefaultTraceLayer((IAcadNode)traceNode);
            }
            // Added as a simple object, while SetDataAndHighlight adds true objects, so removed
            // and laid canals are highlighted differently.
            HighlightService.AddSimpleObject(traceNode.AcId);
        }

        private void SetCanalToSegments(IAcadObject mainNode)
        {
            // Every nested vertical structure segment recopies the canal without checks, unlike
            // SetDataToVerticalTrace.
            foreach (var segment in mainNode.GetChildrenRecursively<ScsVerticalStructSegment>())
            {
                segment.RecopyCanalFromParent();
            }
        }

        private void SetDataToVerticalTrace(IAcadNode verticalTrace, ITraceDataSetter canalDataSetter)
        {
            // The canal is read after SetDataToTrace, so the check below uses the canal just
            // written.
            SetDataToTrace(verticalTrace, canalDataSetter);
            var parentCanal = verticalTrace.GetChild<ScsCanal>();
            foreach (var segment in verticalTrace.GetChildrenRecursively<ScsVerticalStructSegment>())
            {
                if (NeedRecopyCanalFromParent(parentCanal, segment))
                {
                    segment.RecopyCanalFromParent();
                }
            }
        }

        internal static bool NeedRecopyCanalFromParent(ScsCanal parentCanal, ScsVerticalStructSegment segment)
        {
            ThrowIf.Argument.IsNull(segment, nameof(segment));
            // True only for a canal that exists and is not simple, on a segment without its own
            // mount system; for example, a null canal, a simple canal or a self-mounted segment
            // each give false.
            return parentCanal != null && parentCanal.IsSimpleCanal == false && !segment.HasSelfMountSystem;
        }

        private void SetDefaultTraceLayer(IAcadNode node)
        {
            // Looks up the layer under the key "ScsTrace" and falls back to layer "0" with no
            // color when settings have none.
            var layer = _settingsService.LayerSettings.GetLayer("ScsTrace") ?? new AcadSystemLayer("0", CwColor.None);
            SetTraceLayer(layer, node);
            node.Save();
        }

        private void SetTraceLayer(AcadSystemLayer layer, IAcadNode trace)
        {
            // A layer with an empty name leaves the object on its present layer; the fallback "0"
            // always passes this check.
            if (string.IsNullOrEmpty(layer?.LayerName))
            {
                return;
            }
            _acadLayerService.SetObjectLayer(trace, layer);
        }

        private void TraceCreated(object sender, MultipleObjectsArgs arg)
        {
            // Other objects created with the traces are ignored.
            arg.ArgObjects.OfType<ITraceObject>().ForEach(TraceCreated);
        }

        /// <summary>
        /// БСрвис создания ΠΏΡƒΡΡ‚ΠΎΠ³ΠΎ Π³Π½Π΅Π·Π΄Π° для Ρ‚Ρ€Π°ΡΡ‡ΠΏΡ‹Ρ…Π° для Π²Π½Π΅ΡˆΠ½ΠΈΡ… систСм.
        /// </summary>
        /// <param name="trace">БСгмСнт ΠΊΠ°Π± линии</param>
        public void CreateEmptyTraceCanal(IScsWireTraceSegment trace)
        {
            // A null segment throws; a segment that is not an ITraceObject is ignored without
            // error.
            ThrowIf.Argument.IsNull(trace, nameof(trace));
            if (trace is ITraceObject item)
            {
                TraceCreated(item);
            }
        }

        private void TraceCreated(ITraceObject trace)
        {
            //высота ΡΠ½Π°Ρ‡Π°Π»Π° всСгда Π±ΡƒΠ΄Π΅Ρ‚ 0.0
            //высота линии ΠΏΡ€ΠΎΠ΄ΠΎΠ»ΠΆΠ΅Π½ΠΈΡ пСрСдаСтся Львой Π²
            //RouteBeginner.RouteCanTraceSketch Π² SetNextSegmentHeight
            var canal = trace.Net.ObjectFactory.CreateDo<ScsCanal>(trace.AcId.paperId);
            // Every new trace gets the same default canal name, and its title is taken from the
            // resulting CanalNameText.
            canal.CabelCanalName = WireCommonLocalizationDictionary.CableCanal.GetLocalizedString();
            canal.TitleName = canal.CanalNameText;
            ((IAcadObject)trace).AddChild(canal);
            if (trace is ScsTrace canTrace)
            {
                // Only ScsTrace objects take a height, from the record stored under "ScsTrace";
                // with no record their height is left as created.
                var heightRecord = _caeHeightManager.GetHeightRecord("ScsTrace");
                if (heightRecord != null)
                {
                    canTrace.Height = heightRecord.HeightMm;
                }
            }
            trace.Save();
        }

        private void RouteVerticalTraces(ITraceDataSetter canalDataSetter)
        {
            // A new net for each call, shared by every placement in the loop below.
            var net = _netFactory.NewNet();
            List<IAcadNode> resultObjects;
            do
            {
                // Placement stops when no UGO type is set and the user chooses none.
                VerticalTraceOptions.Instance.ValidateVerticalTraceUgo();
                if (VerticalTraceOptions.Instance.VerticalTraceUgo.UgoElemTypeId <= 0
                     && VerticalTraceOptions.Instance.SelectVerticalTraceUgoName() == null)
                {
                    return;
                }
                resultObjects = _ugoObjectInstaller.SetUgoObject(net, VerticalTraceOptions.Instance.VerticalTraceUgo,
                    new MultiplyInstallation(), false, true, ObjectCreationMode.NotRunInDesignMode);
                // An empty result, as when the user ends placement, stops the loop.
                if (resultObjects.Count == 0)
                {
                    break;
                }
                CanalOptions.Instance.AddCurrentToUsedCanal();
                // Events are processed and the command ended before data is written, so links made
                // by placement are already in effect.
                _acadServicesLinkService.CheckEvents();
                _acadServicesLinkService.CommandEnded();//для обновлСния ΠΈΠ½ΠΎΠ³Π΄Π° надо
                foreach (var item in resultObjects)
                {
                    // Only placed vertical traces get canal data; other installed objects are left
                    // as the installer made them.
                    if (item is ScsVericalTrace verticalTrace)
                    {
                        SetDataToVerticalTrace(verticalTrace, canalDataSetter);
                        verticalTrace.UpdateView(false);
                        verticalTrace.SaveMe();
                    }
                }
            } while (resultObjects.Count > 0);
        }

        private void SetDataAndHighlightToTraceObjects(IAcadNet net, IReadOnlyList<GlobalId> ids, ITraceDataSetter canalDataSetter)
        {
            foreach (var id in ids)
            {
                ApplyActionToTraceObjects(id, t => SetDataAndHighlight(canalDataSetter, t), net);
            }
        }

        private void ApplyActionToTraceObjects(GlobalId parentId, Action<IAcadNode> action, IAcadNet net)
        {
            // An id that does not open as a node is skipped.
            if (!(net.OpenObject(parentId) is AcadNode parent))
            {
                return;
            }
            var traceObjects = new List<IAcadNode>();
            // The object itself counts when it is a trace, and a complex adds its trace children,
            // so one id can yield several traces.
            if (parent is ITraceObject)
            {
                traceObjects.Add(parent);
            }
            var complexParent = parent as AcadComplex;
            if (complexParent != null)
            {
                traceObjects.AddRange(complexParent.GetChildren<ITraceObject>().OfType<IAcadNode>());
            }
            traceObjects.ForEach(action);
            // The parent's view is refreshed once after all its traces have changed.
            parent.UpdateView(false);
        }

        private void SetDataAndHighlight(ITraceDataSetter canalDataSetter, IAcadNode node)
        {
            SetDataToTrace(node, canalDataSetter);
            // Segments always recopy the canal here, even when NeedRecopyCanalFromParent would say
            // no.
            SetCanalToSegments(node);
            HighlightService.AddTrueObject(node.AcId);
        }

        private void OnVerticalUgoChanged(object sender, EventArgs e)
        {
            // Ends the running pick so the placement loop returns and the command starts again
            // with the new UGO.
            _cwCadSelectionManager.BreakUserInput();
            IsVerticalUgoChanged = true;
        }

        public override bool NeedVerticalPipe(IEnumerable<AcadTrace> traces, Point3d jointPos)
        {
            var needVerticalPipe = false;
            // A list is used as it is; any other sequence is copied once so it is not enumerated
            // twice.
            var list = traces as IList<AcadTrace> ?? traces.ToList();
            // Only neighbours in order are compared; for example, heights 900 and 2000 give true,
            // 900 and 900 give false, and fewer than two traces give false.
            for (var i = 0; i < list.Count - 1; i++)
            {
                // A pair with a non-ScsTrace member is skipped, so traces split by another object
                // are never compared.
                if (!(list[i] is ScsTrace t1))
                {
                    continue;
                }
                if (!(list[i + 1] is ScsTrace t2))
                {
                    continue;
                }
                var height1 = t1.GetHeightByPosition(jointPos);
                var height2 = t2.GetHeightByPosition(jointPos);
                if (!height1.EqualsWithEpsilon(height2))
                {
                    needVerticalPipe = true;
                    break;
                }
            }
            return needVerticalPipe;
        }

        protected override void SetVerticalTrace(IAcadNet net, GlobalId nodeId, List<AcadTrace> traces, ITraceDataSetter canalDataSetter)
        {
            // Only a joint node can get a vertical trace; any other id is left alone.
            if (!(net.OpenObject(nodeId) is AcadJoint joint))
            {
                return;
            }
            VerticalTraceOptions.Instance.ValidateVerticalTraceUgo();
            if (VerticalTraceOptions.Instance.VerticalTraceUgo.UgoElemTypeId <= 0
                 && VerticalTraceOptions.Instance.SelectVerticalTraceUgoName() == null)
            {
                return;
            }
            // The vertical trace is placed at the joint's position with a normal along the Z axis.
            if (!(_woObjectFactory.CreateObject(net, VerticalTraceOptions.Instance.VerticalTraceUgo,
                    typeof(ScsVericalTrace), joint.AreaPosition, 0.0, new Point3d(0.0, 0.0, 1.0)) is ScsVericalTrace verticalTrace))
            {
                return;
            }
            //Заводим всС ΠΎΠ±Ρ€Π°Ρ‚Π½ΠΎ Π² сисСму 
            if (verticalTrace.GetConnPointList(ConnectionType.Connect).Contains(0))
            {
                // When connection point 0 exists, the trace is linked to the node there and the
                // joint's old fittings are removed.
                _acadServicesLinkService.LinkToNode(nodeId, verticalTrace.AcId, 0);
                DeleteFittingsFromNode(net, nodeId);
            }
            else
            {
                // Without connection point 0 the user only gets a warning; the trace is still
                // given canal data and saved below.
                _messageBox.Show(
                    WireCommonLocalizationDictionary.NotClosedTraceErrorMessage.GetLocalizedString(),
                    WireCommonLocalizationDictionary.Error.GetLocalizedString(),
                    MessageBoxButton.Ok, MessageBoxImage.Warning);
            }
            _acadServicesLinkService.CheckEvents();
            _acadServicesLinkService.CommandEnded();//для обновлСния ΠΈΠ½ΠΎΠ³Π΄Π° надо
            SetDataToVerticalTrace(verticalTrace, canalDataSetter);
            verticalTrace.UpdateView(false);
            verticalTrace.SaveMe();
        }

        protected override void TrySetDataToVerticalTrace(IAcadVerticalTrace verticalTrace,
            GlobalId routedTraceId, ITraceDataSetter canalDataSetter)
        {
            ThrowIf.Argument.IsNull(verticalTrace, nameof(verticalTrace));
            ThrowIf.Argument.IsNull(canalDataSetter, nameof(canalDataSetter));
            // Canal data is written only when the trace's canal is exactly ScsCanal, not a derived
            // type.
            var isSetCanal = verticalTrace is AcadVerticalCanalTrace vTrace
                              && vTrace.TraceCanal?.GetType() == typeof(ScsCanal);
            if (isSetCanal)
            {
                SetDataToVerticalTrace(verticalTrace, canalDataSetter);
            }
            // The drop canal setter is tried in every case; the trace is refreshed and saved only
            // if either step changed it.
            var isDropCanalSet = _traceDropCanalSetter.TrySet(verticalTrace, routedTraceId, canalDataSetter);
            if (isSetCanal || isDropCanalSet)
            {
                verticalTrace.UpdateView(false);
                verticalTrace.SaveMe();
            }
        }

        protected override void SetAngleElement(IAcadNet net, Point3d prevPoint, GlobalId prevId, int cpInd)
        {
            // Nothing is done unless the base creates an ScsFitting at the previous point.
            var conNode = SetAngleElementBegin(prevPoint, prevId, out var conNodeId, cpInd) as ScsFitting;
            if (conNode == null)
            {
                return;
            }
            // The fitting is marked as a vertical angle before the base finishes linking it.
            conNode.AngleType = ScsAngleType.Vertical;
            SetAngleElementEnd(conNode, conNodeId);
            conNode.UpdateView(false);
            conNode.SaveMe();
        }
    }
}
