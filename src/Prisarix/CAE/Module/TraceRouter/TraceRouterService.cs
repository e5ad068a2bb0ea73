/*
 * Drives interactive routing of traces: a command loop asks the user for successive vertices,
 * creates one connector segment per pick, links it through graph nodes to the segment before it,
 * and at each joint chooses between a fitting and a vertical trace. Derived classes supply those
 * choices, and the creation of fittings, vertical traces and segment links, through the abstract
 * members. Progress lives in the static PrevPointInfo and IsRouteTypeChanged and in the
 * IsPlanSelection flag; event handlers set the flags to break the current pick and restart the
 * loop. A second command builds traces between pairs of picked objects. New sloped traces copy
 * their endpoint heights from neighbouring objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.FloatingPropertyPage;
using Prisarix.Acad.Ifaces;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Module;
using Prisarix.Acad.Net;
using Prisarix.Acad.ObjectsStuff;
using Prisarix.Acad.SlopeTraceKit;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Module.EventReactor;
using Prisarix.Extensions;
using Prisarix.ModuleBase;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Forms;
using Prisarix.Utils.Point3d;

namespace Prisarix.CAE.Module.TraceRouter
{
    /// <summary>
    /// Базовый класс сервиса трассировки
    /// </summary>
    public abstract class TraceRouterService : CwComponent, ITraceRouterService
    {
        /// <summary>
        /// Произошла смена типа трассы
        /// </summary>
        private static bool IsRouteTypeChanged;

        /// <summary>
        /// Событие смены типа трассы
        /// </summary>
        public static event EventHandler JiggerTypeChanged;

        /// <summary>
        /// Информация о точке
        /// </summary>
        public static PointInfo PrevPointInfo { get; private set; } = new PointInfo();

        /// <summary>
        /// Произошла смена вертикального участка
        /// </summary>
        protected bool IsVerticalUgoChanged;

        /// <summary>
        /// Включена возможность выбора трассы для установки ее свойств
        /// </summary>
        protected bool IsPlanSelection;

        /// <summary>
        /// Вкладка "механика стен" для трасс
        /// </summary>
        private readonly IWallsRouterJiggerTools _wallRouterTools;
        /// <summary>
        /// Raises two events used here: the vertex-completed event, subscribed in the constructor,
        /// and LineUnited, subscribed only while RouteTraceCommand runs.
        /// </summary>
        private readonly IGeneralEventReactor _generalEventReactor;
        private readonly IWoObjectFactory _woObjectFactory;
        /// <summary>
        /// Supplies the current paper id; ConvertObjectIds and CheckSingleSegment use it to ignore
        /// ids that belong to another paper.
        /// </summary>
        private readonly IAcadDBSetter _acadDBSetter;
        private readonly IAcadWoLinker _acadServicesLinkService;
        /// <summary>
        /// Graph lookups done directly by the base class (GetNode and GetNodeObjects).
        /// InstallVerticalTrace, DeleteFittingsFromNode and the height helpers use the net's own
        /// iterator instead.
        /// </summary>
        private readonly IWoHLGraphIterator _woHLGraphIterator;
        private readonly IWoFactory _woFactory;
        private readonly IScaledSelectionService _acadScaledSelection;
        private readonly IEngProjectService _project;
        private readonly IAcadNetFactory _netFactory;
        private readonly ICwCadDocService _docService;
        private readonly IAcadEventChecker _eventChecker;
        private readonly ICwCadSelectionManager _cwCadSelectionManager;
        private readonly IFittingCreatorFactory _fittingCreatorFactory;
        private readonly IAcadTraceManager _acadTraceManager;

        /// <summary>
        /// Angle tolerance passed to CheckTraceParallelism in SetFitting. Two connected traces that
        /// the check reports as parallel within it form a straight run and get no fitting.
        /// </summary>
        public const double MinFittingAngle = 5;

        /// <summary>
        /// Reset in the finally blocks of both routing commands and before each pick in the
        /// two-object step, so no highlight outlives a command.
        /// </summary>
        protected ICaeObjectHighlightService HighlightService { get; }

        /// <summary>
        /// Сервис трассировки
        /// </summary>
        protected TraceRouterService(
            IWallsRouterJiggerTools wallRouterTools,
            IGeneralEventReactor generalEventReactor,
            IWoObjectFactory woObjectFactory,
            ICaeObjectHighlightService highlightService,
            IAcadDBSetter acadDBSetter,
            IAcadWoLinker acadServicesLinkService,
            IWoHLGraphIterator woHLGraphIterator,
            IWoFactory woFactory,
            IScaledSelectionService acadScaledSelection,
            IEngProjectService project,
            IAcadNetFactory netFactory,
            ICwCadDocService docService,
            IAcadEventChecker eventChecker,
            ICwCadSelectionManager cwCadSelectionManager,
            IFittingCreatorFactory fittingCreatorFactory,
            IAcadTraceManager acadTraceManager)
        {
            // Every dependency is checked before anything is stored, so a null argument throws
            // before the event subscription at the end of the constructor.
            Guard.ThrowIf.Argument.IsNull(acadTraceManager, nameof(acadTraceManager));
            Guard.ThrowIf.Argument.IsNull(fittingCreatorFactory, nameof(fittingCreatorFactory));
            Guard.ThrowIf.Argument.IsNull(cwCadSelectionManager, nameof(cwCadSelectionManager));
            Guard.ThrowIf.Argument.IsNull(docService, nameof(docService));
            Guard.ThrowIf.Argument.IsNull(eventChecker, nameof(eventChecker));
            Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
            Guard.ThrowIf.Argument.IsNull(wallRouterTools, nameof(wallRouterTools));
            Guard.ThrowIf.Argument.IsNull(generalEventReactor, nameof(generalEventReactor));
            Guard.ThrowIf.Argument.IsNull(woObjectFactory, nameof(woObjectFactory));
            Guard.ThrowIf.Argument.IsNull(highlightService, nameof(highlightService));
            Guard.ThrowIf.Argument.IsNull(acadDBSetter, nameof(acadDBSetter));
            Guard.ThrowIf.Argument.IsNull(acadServicesLinkService, nameof(acadServicesLinkService));
            Guard.ThrowIf.Argument.IsNull(woHLGraphIterator, nameof(woHLGraphIterator));
            Guard.ThrowIf.Argument.IsNull(woFactory, nameof(woFactory));
            Guard.ThrowIf.Argument.IsNull(acadScaledSelection, nameof(acadScaledSelection));
            Guard.ThrowIf.Argument.IsNull(project, nameof(project));
            _wallRouterTools = wallRouterTools;
            _generalEventReactor = generalEventReactor;
            _woObjectFactory = woObjectFactory;
            HighlightService = highlightService;
            _acadDBSetter = acadDBSetter;
            _acadServicesLinkService = acadServicesLinkService;
            _woHLGraphIterator = woHLGraphIterator;
            _woFactory = woFactory;
            _acadScaledSelection = acadScaledSelection;
            _project = project;
            _netFactory = netFactory;
            _docService = docService;
            _eventChecker = eventChecker;
            _cwCadSelectionManager = cwCadSelectionManager;
            _fittingCreatorFactory = fittingCreatorFactory;
            _acadTraceManager = acadTraceManager;
            // The method group is bound to the abstract override, so each completed jig vertex
            // reaches the derived class's handler.
            _generalEventReactor.OnConnJigInputNextVertexCompleted += OnInputNextSegmentVertex;
        }

        /// <summary>
        /// Обработчик ввода следующей вершины сегмента
        /// </summary>
        protected abstract void OnInputNextSegmentVertex(Point3d pickedPoint);

        /// <summary>
        /// Задать данные вертикальному участку
        /// </summary>
        /// <param name="verticalTrace">Вертикальный участок</param>
        /// <param name="routedTraceId">Идентификатор трассируемой трассы</param>
        /// <param name="dataSetter">Сеттер параметров</param>
        protected abstract void TrySetDataToVerticalTrace(IAcadVerticalTrace verticalTrace, GlobalId routedTraceId, ITraceDataSetter dataSetter);

        /// <summary>
        /// Задать вертикальный участок
        /// </summary>
        /// <param name="net">Объект сети</param>
        /// <param name="nodeId">Идентификатор вершины</param>
        /// <param name="traces">Трассы</param>
        /// <param name="dataSetter">Сеттер параметров</param>
        protected abstract void SetVerticalTrace(IAcadNet net, GlobalId nodeId, List<AcadTrace> traces, ITraceDataSetter dataSetter);

        /// <summary>
        /// Задать угол ответвления
        /// </summary>
        /// <param name="net">Объект сети</param>
        /// <param name="prevPoint">Координата вершины, в которой ставится угол</param>
        /// <param name="prevId">Идентификатор трассы, для которой ставится угол</param>
        /// <param name="cpInd">Индекс конечной точки трассы, для которой ставится угол</param>
        protected abstract void SetAngleElement(IAcadNet net, Point3d prevPoint, GlobalId prevId, int cpInd);

        /// <summary>
        /// Необходимо ли поставить вертикальный участок в точке <paramref name="position"/>
        /// </summary>
        /// <param name="traces">Трассы</param>
        /// <param name="position">Точка</param>
        /// <returns>true если необходимо поставить вертикальный участок, false в противном случае</returns>
        public abstract bool NeedVerticalPipe(IEnumerable<AcadTrace> traces, Point3d position);

        /// <summary>
        /// Необходимо ли поставить фитинг в соединении этих труб
        /// </summary>
        /// <param name="traces">Трассы</param>
        /// <param name="jointPos">Позиция соединения</param>
        /// <returns>true если в соединении этих труб необходимо поставить фитинг, false в противном случае</returns>
        protected abstract bool NeedFitting(List<AcadTrace> traces, Point3d jointPos);

        /// <summary>
        /// Соединить сегмент с предыдущими точками
        /// </summary>
        /// <param name="connectorId">Идентификатор коннектора</param>
        /// <param name="point3D">Точка</param>
        /// <param name="prevPointInfo">Информация о предыдущей точке</param>
        /// <param name="net">Сеть</param>
        /// <param name="canalDataSetter">Сеттер данных трубопровода</param>
        /// <param name="nodeIds">Вершины</param>
        protected abstract PointInfo ConnectSegmentWithPreviousPoint(
            GlobalId connectorId,
            Point3d point3D,
            PointInfo prevPointInfo,
            IAcadNet net,
            ITraceDataSetter canalDataSetter,
            List<GlobalId> nodeIds);

        /// <summary>
        /// Задать данные трубопровода из виджета
        /// </summary>
        /// <param name="traceWo">Трубопровод</param>
        /// <param name="canalDataSetter">Сеттер данных трубопровода</param>
        public abstract void SetDataToTrace(IAcadNode traceWo, ITraceDataSetter canalDataSetter);

        /// <summary>
        /// Called once for each trace built by the two-object step, after its fittings and vertical
        /// traces are placed.
        /// </summary>
        protected abstract void AfterRouteSetCurrentOption();

        /// <summary>
        /// Преобразовать идентификаторы объектов в идентификаторы ObjectId
        /// </summary>
        /// <param name="acadObjects">Объекты</param>
        /// <returns>Массив идентификаторов объектов</returns>
        protected ObjectId[] ConvertObjectIds(IReadOnlyList<GlobalId> acadObjects)
        {
            // The ids are filtered twice: those on another paper are dropped first, then those
            // whose handle resolves to a null ObjectId. The result can therefore be shorter than
            // the input, and empty input gives an empty array.
            var curPaperId = _acadDBSetter.GetCurrentPaperId();
            return acadObjects
                .Where(id => id.paperId == curPaperId)
                .Select(o => _woFactory.GetIdByHandle(o.handle))
                .Where(objId => !objId.IsNull)
                .ToArray();
        }

        /// <summary>
        /// Проверяет, что создание новой трубы не было прервано сменой типа создаваемого объекта
        /// </summary>
        public static void ConnJigBegin()
        {
            // When a type switch restarted the jig, the previous point is kept, so the new trace
            // type continues from where the old one stopped. Otherwise the point is cleared and
            // drawing starts fresh.
            if (!IsRouteTypeChanged)
                PrevPointInfo.ResetPointInfo();
        }

        /// <summary>
        /// Производит создание сегментов в рамках ConnJig сразу после завершения создания 
        /// вершины для последнего сегмента, то есть до выполнения ConJig обработчиков
        /// </summary>
        /// <param name="canalDataSetter">Сеттер данных о трубопроводе</param>
        /// <param name="floatingWnd">Плавающее окно</param>
        public void RouteTraceCommand(ITraceDataSetter canalDataSetter, FloatingPropertyPage floatingWnd)
        {
            // The flag is cleared before the handler is attached, so a value left by an earlier
            // command cannot make the first iteration keep stale state.
            IsRouteTypeChanged = false;
            DrawTraceOptions.Instance.JiggerTypeChanged += OnJiggerTypeChanged;
            _generalEventReactor.LineUnited += OnLineUnited;
            //несколько создаваемых сегментов
            try
            {
                // A new instance replaces the static one at command start. Because the property is
                // static, every service instance sees this same point.
                PrevPointInfo = new PointInfo();

                var segmentIds = new List<GlobalId>();
                var nodeIds = new List<GlobalId>();
                while (true)
                {
                    // The point and the id lists are reset only when the previous RouteTrace ended
                    // normally. After an interruption by plan selection or a type switch they are
                    // kept, so routing resumes with the same segments and nodes.
                    if (!IsPlanSelection && !IsRouteTypeChanged)
                    {
                        PrevPointInfo.ResetPointInfo();
                        segmentIds = new List<GlobalId>();
                        nodeIds = new List<GlobalId>();
                    }

                    // Both flags are cleared before each run, so only events raised during this
                    // RouteTrace decide what happens after it.
                    IsRouteTypeChanged = false;
                    IsPlanSelection = false;
                    RouteTrace(PrevPointInfo, canalDataSetter, segmentIds, nodeIds);
                    if (IsPlanSelection)
                        SetParamsFromTrace(canalDataSetter, floatingWnd);
                    // The command keeps looping while an interruption needs handling, or while the
                    // run left a valid point or last pick. The reset at the top then starts a
                    // fresh route. Only a run that leaves both points invalid, with no flag set,
                    // ends the command.
                    if (IsRouteTypeChanged || IsPlanSelection || !PrevPointInfo.Point.IsInvalid 
                                          || !PrevPointInfo.LastUserPickPoint.IsInvalid)
                        continue;

                    break;
                }
            }
            finally
            {
                // Runs even when routing throws, so the handlers attached at the start never fire
                // after the command has ended.
                HighlightService.Reset();
                DrawTraceOptions.Instance.JiggerTypeChanged -= OnJiggerTypeChanged;
                _generalEventReactor.LineUnited -= OnLineUnited;
            }
        }

        /// <summary>
        /// When two lines are merged into a new one and the previous point referred to either of
        /// them, PointId is moved to the merged line so that the next segment links to an object
        /// that still exists.
        /// </summary>
        private void OnLineUnited(GlobalId newId, GlobalId fLnId, GlobalId sLnId)
        {
            if (PrevPointInfo.PointId == sLnId || PrevPointInfo.PointId == fLnId)
                PrevPointInfo.PointId = newId;
        }

        /// <summary>
        /// Включает возможность выбора трассы для изменения ее свойств
        /// </summary>
        /// <param name="sender">Кнопка в плавающем окне</param>
        /// <param name="propertyGridButtonEventArg">Параметры события</param>
        public void InstanceOnPlanCanalSelection(object sender, PropertyGridButtonEventArg propertyGridButtonEventArg)
        {
            // Repeated button clicks while a selection is pending are ignored. BreakUserInput ends
            // the running pick, so the segment creation in RouteTrace fails and control returns to
            // the command loop, which sees the flag and calls SetParamsFromTrace.
            if (!IsPlanSelection)
            {
                IsPlanSelection = true;
                CadWindowHelper.ActivateCadWindow(_project);
                _cwCadSelectionManager.BreakUserInput();
            }
        }

        /// <summary>
        /// Загружает параметры трассы в плавающее окно
        /// </summary>
        /// <param name="dataSetter">Объект для установки параметров трассы</param>
        /// <param name="floatingWnd">Плавающее окно</param>
        protected void SetParamsFromTrace(ITraceDataSetter dataSetter, FloatingPropertyPage floatingWnd)
        {
            // Prompts for an object. If the pick cannot be opened, the method returns and neither
            // the setter nor the window is changed.
            var pickedGlobalId = _acadScaledSelection.SelectWo(
                LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.УкажитеТрассу));
            var pickedObject = _netFactory.NewNet().OpenObject(pickedGlobalId);
            if (pickedObject == null)
                return;
            dataSetter.GetParamsFromObject(pickedObject);
            floatingWnd.RefreshPropertyPage();
        }

        /// <summary>
        /// Задать угол ответвления в точке соединения труб
        /// </summary>
        /// <param name="net">Объект сети</param>
        /// <param name="prevPoint">Координата вершины</param>
        /// <param name="prevId">id трассы, для которой ставится фитинг</param>
        /// <param name="cpInd">Индекс конечной точки трассы, для которой ставится фитинг</param>
        /// <param name="dataSetter">Сеттер данных</param>
        public void SetAngle(IAcadNet net, Point3d prevPoint, GlobalId prevId, int cpInd, ITraceDataSetter dataSetter)
        {
            Guard.ThrowIf.Argument.IsNull(net, nameof(net));
            Guard.ThrowIf.Argument.IsNull(dataSetter, nameof(dataSetter));
            // Finds the node at connection point cpInd of trace prevId. When there is no node,
            // both arrays are empty: the loops below do nothing and the connector-count check
            // returns.
            GetNodeObjects(prevId, out var nodeId, cpInd, out var connObjs, out var elemObjs);
            // Vertical traces already at the node get data from the setter even when the node has
            // a single connector.
            foreach (var elemObj in elemObjs)
            {
                if (net.OpenObject(elemObj) is IAcadVerticalTrace verticalTrace)
                {
                    TrySetDataToVerticalTrace(verticalTrace, prevId, dataSetter);
                }
            }

            // A node with fewer than two connectors is a free end and needs neither a fitting nor
            // a vertical trace.
            if (connObjs.Length < 2)
                return;
            // Any element that is neither a fitting nor a vertical trace aborts the method.
            // hasFitting ends up true only when the node holds at least one element and all of
            // them are fittings or vertical traces. For example, a node holding one fitting gives
            // hasFitting = true, and a node holding no elements gives false.
            var hasFitting = false;
            foreach (var elemObj in elemObjs)
            {
                var elem = net.OpenObject(elemObj);
                if (elem is IFitting || elem is IVerticalTrace)
                    hasFitting = true;
                if (elem is IFitting || elem is IVerticalTrace)
                    continue;
                return;
            }
            
            // The list keeps the order of connObjs and holds null for a connector that is not an
            // AcadTrace.
            var traces = GetNodeTraces(net, connObjs);
            var joint = GetJoint(net, nodeId);
            if (joint == null)
                return;
            // A vertical trace takes priority over a fitting. It is added only if the node does
            // not already hold one.
            if (NeedVerticalPipe(traces, joint.Position)) //поставить вертикальный участок
            {
                var hasVerticalTrace = elemObjs.Any(id => GetElement(net, id) is IVerticalTrace);
                if (!hasVerticalTrace)
                {
                    SetVerticalTrace(net, nodeId, traces, dataSetter);
                }
            }
            else if (DrawTraceOptions.Instance.IsSetFitting && !hasFitting)
            {
                // Reached only when the fitting option is on and the node holds no fitting or
                // vertical trace, so a node is never fitted twice through this path.
                SetFitting(net, prevPoint, prevId, cpInd, connObjs, traces, joint);
            }
        }

        /// <inheritdoc/>
        public void AutoInstallVerticalTraces<TVerticalTrace>(IAcadNet net, ITraceDataSetter dataSetter)
            where TVerticalTrace : AcadVerticalTrace, IVerticalTrace
        {
            Guard.ThrowIf.Argument.IsNull(net, nameof(net));
            Guard.ThrowIf.Argument.IsNull(dataSetter, nameof(dataSetter));

            // Vertical traces of the type that shrank to nothing go first, so their joints can get
            // a fresh riser below.
            foreach (var verticalTrace in net.GetNodes<TVerticalTrace>().ToList())
            {
                CheckEmptyVerticalTraces(verticalTrace);
            }

            // ToList fills the list before the loop, so changes that InstallVerticalTrace makes to
            // the net do not alter the sequence being enumerated.
            foreach (var joint in net.GetNodes<AcadJoint>().ToList())
            {
                InstallVerticalTrace(net, joint, dataSetter);
            }
        }

        /// <inheritdoc/>
        public void InstallVerticalTrace(IAcadNet net, AcadJoint node, ITraceDataSetter dataSetter)
        {
            Guard.ThrowIf.Argument.IsNull(net, nameof(net));
            Guard.ThrowIf.Argument.IsNull(node, nameof(node));
            Guard.ThrowIf.Argument.IsNull(dataSetter, nameof(dataSetter));

            // Unlike SetAngle, this looks the node up directly by the joint id, gives no data to
            // existing vertical traces and never places fittings.
            net.WoHlGraphIterator.GetNodeObjects(out GlobalId[] connObjs, out var elemObjs, node.AcId);
            // A riser joins at least two traces; a free end gets none.
            if (connObjs == null || connObjs.Length < 2)
                return;

            // A joint that already holds a vertical trace keeps it.
            if (elemObjs != null && elemObjs.Any(id => GetElement(net, id) is IVerticalTrace))
                return;

            var traces = GetNodeTraces(net, connObjs);
            // If any connector at the joint is not an AcadTrace, the joint is skipped rather than
            // handing a null to NeedVerticalPipe.
            if (traces.Any(trace => trace == null))
                return;

            if (NeedVerticalPipe(traces, node.Position))
            {
                SetVerticalTrace(net, node.AcId, traces, dataSetter);
            }
        }

        /// <summary>
        /// Проверить вертикальные участки трубопровода на длину, равную 0
        /// </summary>
        /// <param name="verticalTrace"></param>
        private void CheckEmptyVerticalTraces(IVerticalTrace verticalTrace)
        {
            // Only lengths equal to zero within EqualsWithEpsilon are deleted; a trace of any
            // other length is left as it is.
            if (!verticalTrace.Length.EqualsWithEpsilon(0))
                return;
            verticalTrace.Delete();
        }

        /// <summary>
        /// Поставить фитинг для трасс <paramref name="traces"/>, соединенных в соединении <paramref name="joint"/>
        /// </summary>
        /// <param name="net">Сеть</param>
        /// <param name="prevPoint">Координата вершины</param>
        /// <param name="prevId">id трассы, для которой ставится фитинг</param>
        /// <param name="cpInd">Индекс конечной точки трассы, для которой ставится фитинг</param>
        /// <param name="connObjs">Коннекторы, соединенные в вершине</param>
        /// <param name="traces">Трассы</param>
        /// <param name="joint">Соединение</param>
        private void SetFitting(IAcadNet net, Point3d prevPoint, GlobalId prevId, int cpInd, IReadOnlyList<GlobalId> connObjs, List<AcadTrace> traces, IAcadJoint joint)
        {
            // With exactly two connectors, both of them traces and parallel within MinFittingAngle
            // and 0.0001, the joint is a straight continuation and no fitting is placed. Three or
            // more connectors always go on to NeedFitting.
            if (connObjs.Count == 2)
            {
                if (net.OpenObject(connObjs[0]) is AcadTrace trace0 && net.OpenObject(connObjs[1]) is AcadTrace trace1 &&
                    trace0.CheckTraceParallelism(trace1, MinFittingAngle, 0.0001))
                {
                    return;
                }
            }
            // The check uses the joint's AreaPosition, while the vertical-trace test in SetAngle
            // uses Position.
            if (NeedFitting(traces, joint.AreaPosition))
                SetAngleElement(net, prevPoint, prevId, cpInd);
        }

        /// <summary>
        /// Получить объект
        /// </summary>
        /// <param name="net">Сеть</param>
        /// <param name="elemObj">Идентификатор объекта</param>
        /// <returns>Объект</returns>
        protected virtual IAcadObject GetElement(IAcadNet net, GlobalId elemObj) => net.OpenObject(elemObj);

        /// <summary>
        /// Получить объект
        /// </summary>
        /// <param name="net">Сеть</param>
        /// <param name="nodeId">Идентификатор соединения</param>
        /// <returns>Соединение</returns>
        protected virtual AcadJoint GetJoint(IAcadNet net, GlobalId nodeId) => net.OpenObject(nodeId) as AcadJoint;

        /// <summary>
        /// Получить трассы, соединяющей вершину
        /// </summary>
        /// <param name="net">Сеть</param>
        /// <param name="connObjs">Трассы</param>
        /// <returns>Трассы, соединяющей вершину</returns>
        protected virtual List<AcadTrace> GetNodeTraces(IAcadNet net, GlobalId[] connObjs) => connObjs.Select(id => net.OpenObject(id) as AcadTrace).ToList();

        /// <summary>
        /// Удалить фитинги из вершины <paramref name="nodeId"/>
        /// </summary>
        /// <param name="net">Сеть</param>
        /// <param name="nodeId">Идентификатор соединения</param>
        protected void DeleteFittingsFromNode(IAcadNet net, GlobalId nodeId)
        {
            // Throws when the iterator gives no element list. Only elements of type IFitting are
            // deleted; traces and other elements at the node stay.
            net.WoHlGraphIterator.GetNodeObjects(out _, out var elemIds, nodeId);
            Guard.ThrowIf.Variable.IsNull(elemIds);

            foreach (var elemId in elemIds)
            {
                if (net.OpenObject(elemId) is IFitting fitting)
                    fitting.Delete();
            }
        }

        /// <summary>
        /// Обработчик события смены типа трассы
        /// </summary>
        protected void OnJiggerTypeChanged(object sender, EventArgs arg)
        {
            // Only the first type change in a run breaks input and raises the static event; later
            // ones are ignored until the flag is cleared.
            if (IsRouteTypeChanged)
                return;

            // Ends the pending pick, so segment creation fails and RouteTrace leaves its loop
            // without calling RouteFinished, because the flag is already set.
            _cwCadSelectionManager.BreakUserInput();
            IsRouteTypeChanged = true;
            JiggerTypeChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Процедура трассировки и собственно создания сегментов
        /// </summary>
        /// <param name="prevPointInfo">Информация о предыдущей точке</param>
        /// <param name="canalDataSetter">Сеттер данных трассы</param>
        /// <param name="segmentIds">Идентификаторы сегментов</param>
        /// <param name="nodeIds">Идентификаторы вершин</param>
        private void RouteTrace(
            PointInfo prevPointInfo,
            ITraceDataSetter canalDataSetter,
            List<GlobalId> segmentIds,
            List<GlobalId> nodeIds)
        {
            // One net object serves the whole run; every segment, link and fitting of this route
            // goes through it.
            var net = _netFactory.NewNet();
            while (true)
            {
                //если задано поле координат, то трубопровод продолжается с последней введённой вершины
                var prevPoint = prevPointInfo.Point.IsInvalid ? prevPointInfo.LastUserPickPoint : prevPointInfo.Point;
                // вычисление координат следующих секций в трубопроводе
                if (!CreateNextSegment(net, prevPoint, out _, out var nextId,
                    DrawTraceOptions.Instance.IsSpecialJiggerMode))
                {
                    // A type switch skips RouteFinished, so no end fitting is placed at the
                    // interrupted point and the route can go on with the new type. A cancel or a
                    // plan selection still finishes the route.
                    if (IsRouteTypeChanged)
                    {
                        break;
                    }

                    RouteFinished(net, canalDataSetter);
                    break;
                }

                // The returned object becomes the point for the next pick. PointInfo is a
                // reference type, so changes made to it by the connect step are also seen through
                // the static PrevPointInfo.
                prevPointInfo = InstallFittingsAndConnectSegmentWithPreviousPoint(nextId, prevPointInfo, net,
                    canalDataSetter, segmentIds, nodeIds);
                // Events are processed, the command is closed and an undo mark is recorded after
                // each segment, so each segment can be undone on its own.
                _eventChecker.CheckEvents();
                _eventChecker.CommandEnded();
                _docService.RecordUndo();
                // Smart slope mode applies to the first segment of a run only; after it, the mode
                // drops to Horizontal unless a type switch interrupted the run.
                if (!IsRouteTypeChanged && RouteTraceOptions.Instance.DrawSlopeMode == DrawSlopeMode.Smart)
                {
                    RouteTraceOptions.Instance.DrawSlopeMode = DrawSlopeMode.Horizontal;
                }
            }

            // Runs after every exit from the loop, including a type switch, and clears the
            // single-segment mark on all segments collected so far.
            CheckSingleSegment(net, segmentIds, nodeIds);
        }

        /// <summary>
        /// Завершает трассировку
        /// </summary>
        /// <param name="net">Сеть для проверки фитинга</param>
        /// <param name="canalDataSetter">Сеттер трассы</param>
        private void RouteFinished(
            IAcadNet net,
            ITraceDataSetter canalDataSetter)
        {
            // Index 1 is the end point of the last segment, where the route stops. Nothing is
            // placed when no segment was drawn.
            if (!PrevPointInfo.Point.IsInvalid)
                SetAngle(net, PrevPointInfo.Point, PrevPointInfo.PointId, 1, canalDataSetter);
        }

        /// <summary>
        /// Ставит фитинги если надо и вызывает ConnectSegmentWithPreviousPoint
        /// </summary>
        /// <param name="nextId">Идентификатор следующего сегмента</param>
        /// <param name="prevPointInfo">Информация о предыдущей точке</param>
        /// <param name="canalDataSetter">Сеттер трассы</param>
        /// <param name="net">Сеть</param>
        /// <param name="segmentIds">Сегменты</param>
        /// <param name="nodeIds">Вершины</param>
        /// <returns>Новая предыдущая точка</returns>
        private PointInfo InstallFittingsAndConnectSegmentWithPreviousPoint(
            GlobalId nextId,
            PointInfo prevPointInfo,
            IAcadNet net,
            ITraceDataSetter canalDataSetter,
            List<GlobalId> segmentIds,
            List<GlobalId> nodeIds)
        {
            // Returns null when the new id does not open as an AcadTrace.
            if (!(net.OpenObject(nextId) is AcadTrace segment))
                return null;
            // A two-vertex segment, or any segment when fittings are off, is kept whole and
            // connected at its last vertex. A segment with more vertices, with fittings on, is
            // split so that each corner becomes a joint.
            if (segment.GetVertexCount() <= 2 || !DrawTraceOptions.Instance.IsSetFitting)
            {
                segmentIds.Add(segment.AcId);
                // The last vertex becomes the new previous point, so the next segment starts where
                // this one ends.
                prevPointInfo = ConnectSegmentWithPreviousPoint(segment.AcId, segment.GetVertexPosition(segment.GetVertexCount() - 1),
                    prevPointInfo, net, canalDataSetter, nodeIds);
            }
            else
            {
                prevPointInfo = InstallFittingsIsSegment(prevPointInfo, canalDataSetter, segment, segmentIds, net, nodeIds);
            }
            return prevPointInfo;
        }

        /// <summary>
        /// Проходит по всем вершинам трубопровода в сегменте segment
        /// ставя фитинги и трассируя
        /// </summary>
        protected PointInfo InstallFittingsIsSegment(
            PointInfo prevPointInfo,
            ITraceDataSetter canalDataSetter,
            AcadTrace segment,
            List<GlobalId> segmentIds,
            IAcadNet net,
            List<GlobalId> nodeIds)
        {
            // The vertices are read before the segment is deleted. Then n vertices give n-1
            // two-point segments; for example, 4 vertices give 3 segments, each connected in
            // order, so each one becomes the previous point for the next.
            var vertices = segment.GetVertices();
            segment.Delete();
            for (var count = 0; count < vertices.Length - 1; count++)
            {
                var nextId = CreateNextSegment(segment.Net, vertices[count], vertices[count + 1]);
                // Stops at the first segment that cannot be created. Segments already created stay
                // in segmentIds, and the point reached so far is returned.
                if (nextId.IsNull)
                    return prevPointInfo;
                segmentIds.Add(nextId);
                prevPointInfo = ConnectSegmentWithPreviousPoint(nextId, vertices[count + 1],
                    prevPointInfo, net, canalDataSetter, nodeIds);
            }
            return prevPointInfo;
        }


        /// <summary>
        /// Устанавливает параметры текущей трубы
        /// </summary>
        /// <param name="traceId">Идентификатор трубопровода</param>
        /// <param name="net">Сеть</param>
        /// <param name="canalDataSetter">Сеттер трассы</param>
        protected void SetCanal(GlobalId traceId, IAcadNet net, ITraceDataSetter canalDataSetter)
        {
            // Ids that do not open as an AcadNode are ignored, and the setter is not called for
            // them.
            if (!(net.OpenObject(traceId) is AcadNode traceWo))
                return;
            SetDataToTrace(traceWo, canalDataSetter);
        }

        /// <summary>
        /// Соединяет два сегмента между собой
        /// </summary>
        /// <param name="prevPntInfo">Информация о предыдущей точке</param>
        /// <param name="nextId">Идентификатор следующего сегмента</param>
        /// <param name="nodeIds">Вершины</param>
        private void LinkSegments(PointInfo prevPntInfo, GlobalId nextId, ICollection<GlobalId> nodeIds)
        {
            // The same CheckEvents and CommandEnded pair is called before and after the link is
            // made, as in AddNodeSegment, GetNodeObjects and SetAngleElementEnd.
            _acadServicesLinkService.CheckEvents();
            _acadServicesLinkService.CommandEnded();
            var openObject = _netFactory.NewNet().OpenObject(prevPntInfo.PointId) as AcadTrace;
            // Finds the previous trace's connection point at the previous position. If the
            // previous object is not a trace, index 1 (the end) is assumed.
            var prevCpInd = openObject?.GetCpIndexByPosition(prevPntInfo.Point) ?? 1;
            var connObj = _netFactory.NewNet().OpenObject(nextId) as AcadTrace;
            // A return of -1 means the new segment has no connection point at the previous
            // position, so no link is made. When the new object is not a trace, the comparison
            // with null is false and linking goes ahead.
            if (connObj?.GetCpIndexByPosition(prevPntInfo.Point) == -1)
                return;

            // The new segment always joins at its start, index 0.
            var nodeId = LinkSegments(prevPntInfo.PointId, nextId, prevCpInd, 0);
            if (!nodeId.IsNull)
                nodeIds.Add(nodeId);

            _acadServicesLinkService.CheckEvents();
            _acadServicesLinkService.CommandEnded();
        }

        /// <summary>
        /// Throws when either id is null. If the previous trace has no node at prevCpInd, MakeLink
        /// creates one and the node is looked up again. Otherwise the next trace is attached to the
        /// existing node. The returned id is null only when no node could be found after linking.
        /// </summary>
        protected GlobalId LinkSegments(GlobalId prevId, GlobalId nextId, int prevCpInd, int nextCpInd)
        {
            if (prevId.IsNull || nextId.IsNull)
                throw new Exception("null!");

            var nodeId = new GlobalId();
            // The initial value above is replaced by this out argument.
            _woHLGraphIterator.GetNode(out nodeId, prevId, prevCpInd);
            if (nodeId.IsNull)
            {
                _acadServicesLinkService.MakeLink(prevId, prevCpInd, nextId, nextCpInd);
                _woHLGraphIterator.GetNode(out nodeId, prevId, prevCpInd);
            }
            else
            {
                _acadServicesLinkService.LinkToNode(nodeId, nextId, nextCpInd);
            }

            return nodeId;
        }

        /// <summary>
        /// Добавляет или создает вершину графа адрессуемой коннектором и координатой вершины
        /// </summary>
        /// <param name="nextId">Сегмент</param>
        /// <param name="nodeIds">Сегменты</param>
        /// <param name="cpId">Индекс точки</param>
        private void AddNodeSegment(GlobalId nextId, ICollection<GlobalId> nodeIds, int cpId)
        {
            // Records an existing node only; nothing is created here. A connection point with no
            // node leaves nodeIds unchanged.
            _acadServicesLinkService.CheckEvents();
            _acadServicesLinkService.CommandEnded();
            var nodeId = new GlobalId();
            _woHLGraphIterator.GetNode(out nodeId, nextId, cpId);
            if (!nodeId.IsNull)
                nodeIds.Add(nodeId);
            _acadServicesLinkService.CheckEvents();
            _acadServicesLinkService.CommandEnded();
        }

        /// <summary>
        /// Получить объекты из вершины
        /// </summary>
        /// <param name="prevId">id трассы, для которой ищется вершина</param>
        /// <param name="nodeId">Идентификатор соединения</param>
        /// <param name="cpInd">Индекс конечной точки трассы, для которой ищется вершина</param>
        /// <param name="connObjs">Трассы</param>
        /// <param name="elemObjs">Фитинги</param>
        public virtual void GetNodeObjects(GlobalId prevId, out GlobalId nodeId, int cpInd, out GlobalId[] connObjs, out GlobalId[] elemObjs)
        {
            // Virtual. When the trace has no node at cpInd, both arrays are empty rather than
            // null, so callers can test Length directly.
            _acadServicesLinkService.CheckEvents();
            _acadServicesLinkService.CommandEnded();
            nodeId = new GlobalId();
            _woHLGraphIterator.GetNode(out nodeId, prevId, cpInd);
            if (!nodeId.IsNull)
                _woHLGraphIterator.GetNodeObjects(out connObjs, out elemObjs, nodeId);
            else
            {
                connObjs = Array.Empty<GlobalId>();
                elemObjs = Array.Empty<GlobalId>();
            }
        }

        /// <summary>
        /// Задает угол при трассировке
        /// </summary>
        /// <param name="prevPoint">Координата вершины</param>
        /// <param name="prevId">Идентификатор трассы</param>
        /// <param name="nodeId">Идентификатор вершины, в которой устанавливается угол ответвления</param>
        /// <param name="cpInd">Индекс вершины</param>
        /// <returns>Угол, который задаётся при трассировке</returns>
        protected IAcadNode SetAngleElementBegin(Point3d prevPoint, GlobalId prevId, out GlobalId nodeId, int cpInd)
        {
            // Creates a fitting at prevPoint only when the trace already has a node at cpInd. It
            // returns null when there is no node, no default creator, or no fitting was created.
            // Its result is meant for SetAngleElementEnd together with nodeId.
            nodeId = new GlobalId();
            _woHLGraphIterator.GetNode(out nodeId, prevId, cpInd);
            if (nodeId.IsNull)
                return null;
            var net = _netFactory.NewNet();
            var angle = _fittingCreatorFactory.GetDefaultFittingCreator()?
                .CreateFitting(net, prevPoint);
            return angle;
        }

        /// <summary>
        /// Задает угол при трассировке
        /// </summary>
        /// <param name="ccAngle">Угол, который задается через 3D подключение</param>
        /// <param name="nodeId">Идентификатор вершины</param>
        protected void SetAngleElementEnd(IAcadNode ccAngle, GlobalId nodeId)
        {
            _acadServicesLinkService.CheckEvents();
            _acadServicesLinkService.CommandEnded();
            // A null fitting is accepted; then no link is made. A fitting that is made joins the
            // node at its connection point 0.
            if (ccAngle != null)
                _acadServicesLinkService.LinkToNode(nodeId, ccAngle.AcId, 0);
            _acadServicesLinkService.CheckEvents();
            _acadServicesLinkService.CommandEnded();
        }

        /// <summary>
        /// Создает следующую трубу 
        /// </summary>
        /// <param name="net">Сеть</param>
        /// <param name="prevPoint">Координата вершины</param>
        /// <param name="nextPoint">Координата следующей точки</param>
        /// <param name="nextId">Идентификатор новой трубы</param>
        /// <param name="useCustomJigger">Использовать кастомный джиггер</param>
        /// <returns>true если создание трубы произведено успешно, false в противном случае</returns>
        private bool CreateNextSegment(IAcadNet net, Point3d prevPoint, out Point3d nextPoint, out GlobalId nextId, bool useCustomJigger)
        {
            // The out values are set first, so every false return leaves a null id and an invalid
            // point.
            nextId = new GlobalId();
            nextPoint = Point3d.Invalid;
            var segmentWo = CreateConnectorSegment(net);
            if (segmentWo is null)
                return false;

            using (segmentWo)
            {
                segmentWo.Open();
                if (useCustomJigger)
                {
                    // Mode 1 is set only when the special jigger option is on; otherwise the
                    // connector keeps its mode.
                    segmentWo.WoConnector.SetJigMode(1);
                }

                // When there is a previous point, the first vertex is fixed there and both heights
                // start at the configured first-point height. The user then draws from the second
                // vertex only.
                if (!prevPoint.IsInvalid)
                {
                    segmentWo.WoConnector[0] = prevPoint;
                    segmentWo.WoConnector.Height3D = RouteTraceOptions.Instance.FirstPointHeight;
                    segmentWo.WoConnector.Height3DLast = RouteTraceOptions.Instance.FirstPointHeight;
                    segmentWo.WoConnector.DrawFromSecondVertex();
                }

                segmentWo.Close();

                //попытка создать связь с 3D объектами, если не завершилось с кодом евент даб ничего не должно быть
                var ret = ErrCode.Continue;
                // A Draw result other than Success deletes the segment and reports failure. After
                // Success, the draw repeats while the end vertex still equals prevPoint, so a pick
                // on the starting point does not produce a segment of zero length.
                while (ret == ErrCode.Continue || nextPoint == prevPoint)
                {
                    ret = segmentWo.Draw(segmentWo.ObjId);
                    if (ret != ErrCode.Success)
                    {
                        segmentWo.Delete();
                        return false;
                    }

                    // The trace object is opened by the connector's global id and attached to the
                    // connector after each successful draw.
                    var ugoLine = net.OpenObject(segmentWo.GlbId) as IAcadTrace;
                    segmentWo.Open();
                    nextPoint = segmentWo.WoConnector[segmentWo.WoConnector.Count - 1];
                    nextId = segmentWo.GlbId;
                    if (ugoLine != null)
                    {
                        ugoLine.Attach(segmentWo);
                    }

                    segmentWo.Close();
                }
            }
            // The created event is sent after the using block has disposed the wrapper, and only
            // for a successful draw.
            _woObjectFactory.SendCreatedEvent(net, nextId);
            return true;
        }

        /// <summary>
        /// Создает трубы
        /// </summary>
        /// <param name="net">Сеть</param>
        /// <param name="prevPoint">Координата вершины</param>
        /// <param name="nextPoint">Координата следующей точки</param>
        private GlobalId CreateNextSegment(IAcadNet net, Point3d prevPoint, Point3d nextPoint)
        {
            // Builds a two-point segment without user input. It returns a default id only when the
            // connector cannot be created. With an invalid point, no vertices are set but the id
            // is still returned and the created event is still sent.
            GlobalId segmentId = default;
            var segmentWo = CreateConnectorSegment(net);
            if (segmentWo is null)
                return segmentId;

            using (segmentWo)
            {
                var ugoLine = net.OpenObject(segmentWo.GlbId) as IAcadTrace;
                segmentWo.Open();
                if (!prevPoint.IsInvalid && !nextPoint.IsInvalid)
                {
                    segmentWo.WoConnector[0] = prevPoint;
                    segmentWo.WoConnector.DrawFromSecondVertex();
                    segmentWo.WoConnector[1] = nextPoint;
                }

                segmentId = segmentWo.GlbId;
                if (ugoLine != null)
                {
                    ugoLine.Attach(segmentWo);
                }

                segmentWo.Close();
            }
            _woObjectFactory.SendCreatedEvent(net, segmentId);
            return segmentId;
        }

        /// <summary>
        /// Создает трубу
        /// </summary>
        /// <param name="net">Сеть</param>
        /// <param name="prevPoint">Координата вершины</param>
        /// <param name="nextPoint">Координата следующей точки</param>
        /// <param name="segmentId">Идентификатор созданной трубы</param>
        protected void CreateSegmentByPoints(IAcadNet net, Point3d prevPoint, Point3d nextPoint, out GlobalId segmentId)
        {
            // Unlike the two-point CreateNextSegment, this neither draws from the second vertex
            // nor attaches a trace object. segmentId stays default when either point is invalid,
            // and SendCreatedEvent is then called with that default id.
            segmentId = default;
            var segmentWo = CreateConnectorSegment(net);
            if (segmentWo is null)
                return;

            using (segmentWo)
            {
                if (!prevPoint.IsInvalid && !nextPoint.IsInvalid)
                {
                    segmentWo.Open();
                    segmentWo.WoConnector[0] = prevPoint;
                    segmentWo.WoConnector[1] = nextPoint;
                    segmentWo.Close();
                    segmentId = segmentWo.GlbId;
                }
            }
            _woObjectFactory.SendCreatedEvent(net, segmentId);
        }

        /// <summary>
        /// Создать коннектор
        /// </summary>
        /// <param name="net">Сеть для создания коннектора</param>
        private IWsWoWrapper CreateConnectorSegment(IAcadNet net)
        {
            // Each new connector starts marked as a single segment; CheckSingleSegment clears the
            // mark for all segments of a finished route.
            var ssegm = _woObjectFactory.AddEmptyConnector(net);
            if (ssegm == null)
                return null;
            ssegm.Open();
            ssegm.WoConnector.IsSingleSegment = true;
            ssegm.Close();
            return ssegm;
        }

        /// <summary>
        /// Установить признак одиночного сегмента для этого набора сегментов
        /// </summary>
        /// <param name="net">Сеть</param>
        /// <param name="segmentIds">Сегменты</param>
        /// <param name="nodeIds">Вершины</param>
        protected void CheckSingleSegment(IAcadNet net, List<GlobalId> segmentIds, List<GlobalId> nodeIds)
        {
            // Segments of the route that no longer open as traces are skipped. Then every node on
            // the current paper whose handle resolves is passed to CheckNode.
            foreach (var id in segmentIds)
            {
                if (net.OpenObject(id) is AcadTrace ugoLine)
                    ugoLine.IsSingleSegment = false;
            }

            var paperId = _acadDBSetter.GetCurrentPaperId();
            foreach (var nodeId in nodeIds)
            {
                if (paperId == nodeId.paperId)
                {
                    var objId = _woFactory.GetIdByHandle(nodeId.handle);
                    if (!objId.IsNull)
                        _acadServicesLinkService.CheckNode(objId);
                }
            }
        }

        /// <summary>
        /// Соединение сегмента с предыдущей точкой
        /// </summary>
        /// <param name="nextId">Идентификатор следующего сегмента</param>
        /// <param name="nextPoint">Координата вершины</param>
        /// <param name="prevPointInfo">Информация о предыдущей точке</param>
        /// <param name="net">Сеть</param>
        /// <param name="nodeIds">Вершины</param>
        /// <param name="dataSetter">Сеттер трассы</param>
        /// <returns>Информация о предыдущей точке</returns>
        protected PointInfo ConnectSegmentWithPrevPointInternal(GlobalId nextId, Point3d nextPoint, PointInfo prevPointInfo, IAcadNet net, List<GlobalId> nodeIds, ITraceDataSetter dataSetter)
        {
            // Wall orientation, when enabled, and the additional offset are applied before the
            // segment is linked, so linking and height copying see the adjusted trace.
            if (net.OpenObject(nextId) is AcadTrace canal)
            {
                if (DrawTraceOptions.Instance.RoutingAlongWalls)
                {
                    _wallRouterTools.OrientTrace(canal);
                }

                //для вертикальных труб трассировщик не выставляет высоту в первую и последнюю точку
                CalculateAdditionalOffset(canal, DrawTraceOptions.Instance.RoutingAlongWalls);
            }

            // Records the node at the new segment's end, if one already exists.
            AddNodeSegment(nextId, nodeIds, 1);

            var slopeTrace = net.OpenObject(nextId) as ISlopeTrace;
            var prevPntId = prevPointInfo.PointId;
            // With a valid previous point and id, the segment is linked to it and a fitting is
            // considered at the shared vertex. Otherwise the segment starts a new run, and its
            // start node is recorded instead.
            if (!prevPointInfo.Point.IsInvalid && !prevPntId.IsNull)
            {
                LinkSegments(prevPointInfo, nextId, nodeIds);
                SetTraceHeightFromObject(slopeTrace, prevPointInfo);

                //устанавливаем фитинг в начало последнего участка
                SetAngle(net, prevPointInfo.Point, prevPointInfo.PointId, 1, dataSetter);
            }
            else
            {
                AddNodeSegment(nextId, nodeIds, 0);
                // nodeIds covers the whole route, so it can be non-empty from earlier segments
                // even when this segment has no nodes yet.
                if (net.OpenObject(nextId) is AcadTrace ugoCanal && nodeIds.Count != 0)
                {
                    var vertices = ugoCanal.GetVertices();
                    if (vertices.Length != 0)
                    {
                        var startPoint = vertices[0];
                        SetTraceHeightFromObject(slopeTrace, prevPointInfo);

                        //установить фитинг в первую точку
                        SetAngle(net, startPoint, nextId, 0, dataSetter);
                    }
                }
            }

            // The same PointInfo instance is changed and returned: the end of this segment becomes
            // the previous point for the next pick.
            prevPointInfo.Point = nextPoint;
            prevPointInfo.PointId = nextId;
            return prevPointInfo;
        }

        /// <summary>
        /// Задать высоту конечных точек трасы, используя высоту примыкающих элементов
        /// </summary>
        /// <param name="slopeTrace">Трасса (труба)</param>
        /// <param name="prevPointInfo">Информация о предыдущей точке</param>
        private void SetTraceHeightFromObject(ISlopeTrace slopeTrace, PointInfo prevPointInfo)
        {
            // Returns early for a null trace, so the Smart-to-Horizontal switch in the finally
            // block runs only when a sloped trace was given.
            if (slopeTrace == null)
                return;
            try
            {
                // Heights are copied only for the ends whose flags are set in the point info. With
                // neither flag set, the trace is not saved or redrawn.
                if (!prevPointInfo.UseObjectStartHeight && !prevPointInfo.UseObjectEndHeight)
                    return;

                if (prevPointInfo.UseObjectStartHeight)
                    SetHeightFromObject(slopeTrace, 0);

                if (prevPointInfo.UseObjectEndHeight)
                    SetHeightFromObject(slopeTrace, 1);

                slopeTrace.Save();
                slopeTrace.UpdateView(false);
            }
            finally
            {
                // Runs even after an early return or an exception, so Smart mode lasts for at most
                // one height assignment.
                var options = RouteTraceOptions.Instance;
                if (options.DrawSlopeMode == DrawSlopeMode.Smart)
                {
                    options.DrawSlopeMode = DrawSlopeMode.Horizontal;
                }
            }
        }

        private void SetHeightFromObject(ISlopeTrace slopeTrace, int cpInd)
        {
            var net = slopeTrace.Net;
            var nodeId = new GlobalId();
            // Returns when the node lookup fails or finds no node at this end. It throws when the
            // node's connector or element list is null.
            if (net.WoHlGraphIterator.GetNode(out nodeId, slopeTrace.AcId, cpInd) != ErrCode.Success)
                return;
            if (nodeId.IsNull)
                return;
            net.WoHlGraphIterator.GetNodeObjects(out var connIds, out var elemIds, nodeId);
            Guard.ThrowIf.Variable.IsNull(connIds);
            Guard.ThrowIf.Variable.IsNull(elemIds);

            // Neighbouring traces are tried first; element mounting heights are used only when no
            // other sloped trace meets the node.
            if (TrySetHeightFromTraces(slopeTrace, connIds, nodeId, out var height)
                || TrySetHeightFromElements(slopeTrace, elemIds, out height))
                SetTraceHeight(slopeTrace, cpInd, height);
        }

        /// <summary>
        /// Horizontal mode copies the start height to the end. For example, first height 2000 and a
        /// value of 3000 for index 1 give 2000 at both ends, so the copied end height is lost.
        /// Linear mode derives the end height from the length and the start height.
        /// </summary>
        private void SetTraceHeight(ISlopeTrace slopeTrace, int cpInd, double height)
        {
            var options = RouteTraceOptions.Instance;
            var height0 = slopeTrace.FirstPointHeight;
            var height1 = slopeTrace.LastPointHeight;
            if (cpInd == 0)
                height0 = height;
            if (cpInd == 1)
                height1 = height;
            if (options.DrawSlopeMode == DrawSlopeMode.Horizontal)
                height1 = height0;
            if (options.DrawSlopeMode == DrawSlopeMode.Linear)
                height1 = options.CalcLastPointHeight(slopeTrace.Length, height0);
            // Equal ends within epsilon give a horizontal trace; only then is the last-point
            // height left as it was.
            if (height0.EqualsWithEpsilon(height1))
            {
                slopeTrace.SlopeOrHorizontal = SlopeOrHorizontal.Horizontal;
                slopeTrace.FirstPointHeight = height0;
            }
            else
            {
                slopeTrace.SlopeOrHorizontal = SlopeOrHorizontal.Slope;
                slopeTrace.FirstPointHeight = height0;
                slopeTrace.LastPointHeight = height1;
            }

            // The options take the trace's last height, so the next segment starts at the height
            // where this one ends.
            options.FirstPointHeight = slopeTrace.LastPointHeight;
            options.LastPointHeight = slopeTrace.LastPointHeight;
        }

        private bool TrySetHeightFromTraces(IAcadObject slopeTrace, GlobalId[] connIds, GlobalId nodeId, out double height)
        {
            // MinValue is a sentinel: the method returns true only if at least one other sloped
            // trace at the node was found. It keeps the highest matching endpoint height; for
            // example, neighbours at 1200 and 1500 give 1500.
            height = double.MinValue;
            foreach (var connId in connIds)
            {
                if (connId == slopeTrace.AcId)
                    continue;
                if (slopeTrace.Net.OpenObject(connId) is not ISlopeTrace slopeObj)
                    continue;
                // The neighbour's connection index selects which of its heights touches the node:
                // 0 gives the first-point height, 1 the last-point height, and any other index is
                // ignored.
                var cpInd = slopeTrace.Net.WoHlGraphIterator.GetCpIndexByNode(nodeId, connId);
                if (cpInd == 0)
                {
                    var cpHeight = slopeObj.FirstPointHeight;
                    if (cpHeight > height)
                        height = cpHeight;
                }
                if (cpInd == 1)
                {
                    var cpHeight = slopeObj.LastPointHeight;
                    if (cpHeight > height)
                        height = cpHeight;
                }
            }
            return height > double.MinValue;
        }

        private bool TrySetHeightFromElements(ISlopeTrace slopeTrace, GlobalId[] elemIds, out double height)
        {
            // Same maximum rule as for traces, taken over elements that provide a mounting height,
            // in millimetres. The trace itself is skipped.
            height = double.MinValue;
            foreach (var elemId in elemIds)
            {
                if (elemId == slopeTrace.AcId)
                    continue;
                if (slopeTrace.Net.OpenObject(elemId) is not IMountingHeightProvider mountingHeightProvider)
                    continue;
                var elemHeight = mountingHeightProvider.MountingHeightMm;
                if (elemHeight > height)
                    height = elemHeight;
            }
            return height > double.MinValue;
        }

        /// <summary>
        /// Empty hook called after orientation and on two-object traces; derived classes override
        /// it to adjust the segment.
        /// </summary>
        protected virtual void CalculateAdditionalOffset(AcadTrace segment, bool wallRouting)
        {
        }

        /// <summary>
        /// Обработать команду между двумя объектами T
        /// </summary>
        /// <param name="canalRouteOptions">Сеттер трассы</param>
        /// <param name="floatingWnd">Плавающее окно</param>
        protected void TraceRouteTwoObjectsCommandT<T>(ITraceDataSetter canalRouteOptions, FloatingPropertyPage floatingWnd)
            where T : AcadTrace
        {
            // Unlike RouteTraceCommand, this neither resets PrevPointInfo nor follows line merges.
            // It repeats a step while a type switch or a plan selection interrupted it.
            DrawTraceOptions.Instance.JiggerTypeChanged += OnJiggerTypeChanged;
            //несколько создаваемых сегментов
            try
            {
                do
                {
                    IsRouteTypeChanged = false;
                    IsPlanSelection = false;
                    TraceRouteTwoObjectsStep<T>(canalRouteOptions);
                    if (IsPlanSelection)
                        SetParamsFromTrace(canalRouteOptions, floatingWnd);
                } while (IsRouteTypeChanged || IsPlanSelection);
            }
            finally
            {
                DrawTraceOptions.Instance.JiggerTypeChanged -= OnJiggerTypeChanged;
                HighlightService.Reset();
            }
        }

        /// <summary>
        /// Picks objects in pairs and builds a trace between each pair; a null first pick ends the
        /// step.
        /// </summary>
        private void TraceRouteTwoObjectsStep<T>(ITraceDataSetter canalRouteOptions)
            where T : AcadTrace
        {
            var firstObjId = new GlobalId();
            var nextObjWasChanged = false;
            var routeQuery =
                "\n" +
                LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.УкажитеОбъект);
            var net = _netFactory.NewNet();
            while (true)
            {
                HighlightService.Reset();
                // A new first object is requested at the start, or after a step marked the
                // previous first object as no longer usable.
                if (nextObjWasChanged || firstObjId.IsNull)
                {
                    firstObjId = _acadScaledSelection.SelectWo(routeQuery);
                    // The derived vertex handler gets the picked object's position as if it were a
                    // jig vertex.
                    if (net.TryOpenObjectAs(firstObjId, out AcadNode node))
                        OnInputNextSegmentVertex(node.AreaPosition);
                }

                if (firstObjId.IsNull)
                    break;
                HighlightService.AddTrueObject(firstObjId);
                var lastObjId = _acadScaledSelection.SelectWo(routeQuery);
                if (net.TryOpenObjectAs(firstObjId, out AcadNode node1))
                    OnInputNextSegmentVertex(node1.AreaPosition);
                // An empty second pick discards the first object and asks for a new one.
                if (lastObjId.IsNull)
                {
                    nextObjWasChanged = true;
                    continue;
                }

                // Picking the same object twice is ignored, and the second pick is requested
                // again.
                if (firstObjId == lastObjId)
                    continue;
                HighlightService.Reset();
                var firstObj = net.OpenObject(firstObjId);
                var lastObj = net.OpenObject(lastObjId);
                GlobalId canalId;
                // A trace picked first gives a perpendicular trace, and the chain continues from
                // the second object. When only the second object is a trace, a perpendicular trace
                // is built as well and the next pair starts with a new first pick. When neither is
                // a trace, a direct trace is built.
                if (firstObj is AcadTrace)
                {
                    canalId = _acadTraceManager.CreatePerpTrace<T>(firstObjId, lastObjId);
                    nextObjWasChanged = false;
                }
                else if (lastObj is AcadTrace)
                {
                    canalId = _acadTraceManager.CreatePerpTrace<T>(firstObjId, lastObjId);
                    nextObjWasChanged = true;
                }
                else
                {
                    canalId = _acadTraceManager.CreateTrace<T>(firstObjId, lastObjId);
                    nextObjWasChanged = false;
                }

                // A failed creation ends the whole step, not just this pair.
                if (canalId.IsNull)
                    break;

                if (net.OpenObject(canalId) is ISlopeTrace slopeTrace)
                {
                    // Heights follow the flags of the static PrevPointInfo, which this command
                    // never resets.
                    SetTraceHeightFromObject(slopeTrace, PrevPointInfo);

                    //для вертикальных труб трассировщик не выставлял высоту в первую и последнюю точку
                    if (slopeTrace is AcadTrace canal)
                    {
                        CalculateAdditionalOffset(canal, DrawTraceOptions.Instance.RoutingAlongWalls);
                    }
                }

                // Each end of the new trace is checked for a fitting or a vertical trace, in the
                // same way as segments in the vertex-driven route.
                SetFittingOrVerticalTraceForConnector(canalId, net, canalRouteOptions);
                AfterRouteSetCurrentOption();
                // Chaining: picks A, B, C give the traces A-B and then B-C, because the second
                // object becomes the next first object.
                if (!nextObjWasChanged)
                {
                    firstObjId = lastObjId;
                }
            }
        }

        private void SetFittingOrVerticalTraceForConnector(GlobalId traceId, IAcadNet net, ITraceDataSetter canalRouteOptions)
        {
            if (!(net.OpenObject(traceId) is AcadTrace canal))
                return;
            var vertices = canal.GetVertices();
            // A trace with no vertices is skipped. With a single vertex, the start and the end are
            // the same point and it is processed twice.
            if (vertices.Length == 0)
                return;
            var startPoint = vertices[0];
            var endPoint = vertices[^1];
            SetFittingOrVerticalTraceForPoint(startPoint, canal, canalRouteOptions);
            SetFittingOrVerticalTraceForPoint(endPoint, canal, canalRouteOptions);
        }

        private void SetFittingOrVerticalTraceForPoint(Point3d point, AcadNode trace, ITraceDataSetter canalRouteOptions)
        {
            // The connection index is found from the position; SetAngle then handles the node at
            // that index of this trace.
            var cpInd = trace.GetCpIndexByPosition(point);
            SetAngle(trace.Net, point, trace.AcId, cpInd, canalRouteOptions);
        }
    }
}
