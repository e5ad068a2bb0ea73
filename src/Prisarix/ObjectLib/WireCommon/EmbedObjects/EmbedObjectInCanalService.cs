/*
 * Links objects of type T to cable traces inside the given room contours, moving each object onto
 * the nearest trace point and connecting it there. The public service only builds a fresh nested
 * worker for each call. In its first pass, the worker selects the traces and unlinked objects
 * inside each room. It keys every object to its closest trace in a dictionary and sorts each list
 * by segment and then position. In its second pass, it links the objects one at a time while
 * listening for trace splits. When a split happens, it moves the list that is still pending onto
 * the new trace part.
 */
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.Localization;
using Prisarix.Acad.Module;
using Prisarix.Acad.Net;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Module.EventReactor;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.SCS;
using Prisarix.Studio;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.ObjectLib.WireCommon.EmbedObjects
{
    /// <summary>
    /// Логика встраивания объекта в трубу.
    /// </summary>
    [Prisarix.Utils.Component]
    internal sealed class EmbedObjectInCanalService : IEmbedObjectInCanalService
    {
        /// <summary>
        /// These dependencies are stored only so that each call can pass them to a new
        /// EmbedObjectsInCanal worker.
        /// </summary>
        private readonly IGeneralEventReactor _generalEventReactor;
        private readonly IAcadWoLinker _acadWoLinker;
        private readonly IScaledSelectionService _scaledSelectionService;
        private readonly IAcadNetFactory _netFactory;
        private readonly IMessageBox _messageBox;
        private readonly IObjectsLinkedNotifier _objectsLinkedNotifier;
        /// <inheritdoc/>
        public EmbedObjectInCanalService(
            IGeneralEventReactor generalEventReactor,
            IAcadWoLinker acadWoLinker,
            IScaledSelectionService scaledSelectionService,
            IAcadNetFactory netFactory,
            IMessageBox messageBox,
            IObjectsLinkedNotifier objectsLinkedNotifier)
        {
            // Each dependency is checked here, so a missing one fails at construction rather than
            // partway through an embedding run.
            Guard.ThrowIf.Argument.IsNull(messageBox, nameof(messageBox));
            Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
            Guard.ThrowIf.Argument.IsNull(acadWoLinker, nameof(acadWoLinker));
            Guard.ThrowIf.Argument.IsNull(scaledSelectionService, nameof(scaledSelectionService));
            Guard.ThrowIf.Argument.IsNull(generalEventReactor, nameof(generalEventReactor));
            Guard.ThrowIf.Argument.IsNull(objectsLinkedNotifier, nameof(objectsLinkedNotifier));
            this._generalEventReactor = generalEventReactor;
            this._acadWoLinker = acadWoLinker;
            this._scaledSelectionService = scaledSelectionService;
            this._netFactory = netFactory;
            this._messageBox = messageBox;
            this._objectsLinkedNotifier = objectsLinkedNotifier;
        }

        /// <inheritdoc/>
        public void EmbedWorkPlacesInCanal<T>(List<IRoomContour> rooms)
            where T : class, ITraceVerticalObject
        {
            // A new worker is created for every call, so the trace dictionary and the split
            // subscription never carry over from one call to the next.
            EmbedObjectsInCanal<T> embedObjectsInCanal = new EmbedObjectsInCanal<T>(
                rooms,
                this._generalEventReactor,
                this._acadWoLinker,
                this._scaledSelectionService,
                this._netFactory,
                this._messageBox,
                this._objectsLinkedNotifier);
            embedObjectsInCanal.Run();
        }

        /// <inheritdoc/>
        public void EmbedWorkPlacesInCanal<T>(IRoomContour room)
            where T : class, ITraceVerticalObject =>
            EmbedWorkPlacesInCanal<T>(new List<IRoomContour>() { room });

        /// <summary>
        /// Встраивание объетов в трубу.
        /// </summary>
        private sealed class EmbedObjectsInCanal<T>
            where T : class, ITraceVerticalObject
        {
            #region Fields

            /// <summary>
            /// These are the rooms processed in order by Run; their objects and traces are gathered
            /// independently per room.
            /// </summary>
            private readonly List<IRoomContour> _rooms;
            private readonly IGeneralEventReactor _generalEventReactor;
            private readonly IAcadWoLinker _acadWoLinker;
            private readonly IScaledSelectionService _scaledSelectionService;
            private readonly IAcadNetFactory _netFactory;
            private readonly IMessageBox _messageBox;
            private readonly IObjectsLinkedNotifier _objectsLinkedNotifier;
            /// <summary>
            /// An object is queued only when its nearest trace point inside the room is strictly
            /// closer than this distance, measured in the units of AreaPosition.
            /// </summary>
            private const double MaxDistance = 1001d;
            /// <summary>
            /// Maps a trace id to the objects still waiting to be linked to that trace. The split
            /// handler re-keys entries, and Run consumes the lists and removes them once empty.
            /// </summary>
            private readonly Dictionary<GlobalId, List<ObjectTuple<T>>> _traceDict;

            public EmbedObjectsInCanal(
                List<IRoomContour> rooms,
                IGeneralEventReactor generalEventReactor,
                IAcadWoLinker acadWoLinker,
                IScaledSelectionService scaledSelectionService,
                IAcadNetFactory netFactory,
                IMessageBox messageBox,
                IObjectsLinkedNotifier objectsLinkedNotifier)
            {
                this._rooms = rooms;
                this._generalEventReactor = generalEventReactor;
                this._acadWoLinker = acadWoLinker;
                this._scaledSelectionService = scaledSelectionService;
                this._netFactory = netFactory;
                this._messageBox = messageBox;
                this._objectsLinkedNotifier = objectsLinkedNotifier;
                //Привязка объектов к трассам
                _traceDict = new Dictionary<GlobalId, List<ObjectTuple<T>>>();
            }
            #endregion

            #region Methods

            /// <summary>
            /// Запуск.
            /// </summary>
            public void Run()
            {
                // Ends up holding the net of the last room in the list. It stays null only when
                // there are no rooms, and in that case Run does nothing.
                IAcadNet? net = null;
                foreach (IRoomContour room in this._rooms)
                {
                    this.GetObjectsInsideArea(out List<ScsTrace> traces, out List<T> objectsForEmbed, room);
                    // A room without traces adds nothing to the dictionary, even if it contains
                    // objects.
                    if(traces.Count > 0)
                    {
                        this.CollectTraceDictionary(objectsForEmbed, traces, room);
                    }
                    net = ((INetObject)room).Net;
                }
                if (net == null)
                {
                    return;
                }
                // The lists are sorted with ObjectTuple.CompareTo, by segment and then by position
                // in the segment. Objects are therefore linked in order along the trace, and the
                // split handler reads the first pending tuple to compute its segment offset.
                foreach (var tList in this._traceDict.Values)
                {
                    tList.InsertionSort();
                }
                try
                {
                    // An incut link can split a trace. The handler must be attached before linking
                    // starts, and the finally block detaches it even if linking throws.
                    this._generalEventReactor.LineSplitted += this.AcadTraceLineSplit;
                    // The loop does not enumerate the dictionary. It calls First() again on each
                    // pass, because the split handler adds and removes keys while a link is being
                    // made.
                    while (true)
                    {
                        if (this._traceDict.Count == 0)
                        {
                            break;
                        }
                        var traceDictObj = this._traceDict.First();
                        GlobalId key = traceDictObj.Key;
                        var tList = traceDictObj.Value;
                        Guard.ThrowIf.Variable.IsNull(tList, nameof(tList));
                        // A list emptied by earlier passes is dropped here. This is the only place
                        // where the loop removes a key.
                        if (tList.Count == 0)
                        {
                            this._traceDict.Remove(key);
                            continue;
                        }
                        ObjectTuple<T> objectsToGroup = tList.First();
                        tList.RemoveAt(0);
                        // The old position is saved so the object can be moved back if linking
                        // fails. CheckEvents runs after the move, so the move is processed before
                        // the link is made.
                        Point3d lastPosition = objectsToGroup.Obj.AreaPosition;
                        objectsToGroup.Obj.MoveToPosition(objectsToGroup.Point);
                        this._acadWoLinker.CheckEvents();
                        ErrCode status;
                        // A non-negative index means the closest point coincided with trace end 0
                        // or 1, so the object is linked to that end. Otherwise, it is cut into the
                        // trace at Point on SegmentId.
                        if (objectsToGroup.TraceCpInd >= 0)
                        {
                            status = this._acadWoLinker.MakeLink(
                                key,
                                objectsToGroup.TraceCpInd,
                                objectsToGroup.Obj.AcId,
                                objectsToGroup.ObjCpInd);
                        }
                        else
                        {
                            status = this._acadWoLinker.MakeIncutLink(
                                key,
                                objectsToGroup.Point,
                                objectsToGroup.SegmentId,
                                objectsToGroup.Obj.AcId,
                                objectsToGroup.ObjCpInd);
                        }
                        // A link counts as made only when the call returns AsOk and the object
                        // also reports its own connection point as linked.
                        if (status == ErrCode.AsOk
                            && objectsToGroup.Obj.IsLinked(objectsToGroup.ObjCpInd))
                        {
                            // The trace is reopened by the current key, and the object takes the
                            // trace's height as its mounting height.
                            ScsTrace trace = net.OpenObject(key) as ScsTrace;
                            objectsToGroup.Obj.MountingHeightMm = trace.Height;
                            this._objectsLinkedNotifier.InvokeObjectsLinked(new List<IAcadObject>() { objectsToGroup.Obj });
                        }
                        else
                        {
                            // On failure, the object returns to the position it had before the
                            // move.
                            objectsToGroup.Obj.MoveToPosition(lastPosition);
                        }
                    }
                    // Pending events are processed and the command is ended once, after all queued
                    // objects have been handled.
                    this._acadWoLinker.CheckEvents();
                    this._acadWoLinker.CommandEnded();
                }
                finally
                {
                    this._generalEventReactor.LineSplitted -= this.AcadTraceLineSplit;
                }
            }

            /// <summary>
            /// Получить объекты внутри контура.
            /// </summary>
            private void GetObjectsInsideArea(
                out List<ScsTrace> traces,
                out List<T> objectsForEmbed,
                IAreaContour room)
            {
                // The net is taken from the room and used to open every selected id.
                IAcadNet? net = ((INetObject)room).Net;
                objectsForEmbed = new List<T>();
                traces = new List<ScsTrace>();
                // The selection is made with the room outline points as the polygon.
                GlobalId[]? ids = this._scaledSelectionService.SelectEntityInsidePolygon(room.CurvePnts.ToArray(), true);
                // A null selection shows a warning and leaves both lists empty, so Run skips this
                // room.
                if (ids == null)
                {
                    this._messageBox.Show(
                        CaeProjectLocalizationDictionary.SelectionWasEmpty.GetLocalizedString(),
                        WireCommonLocalizationDictionary.EmbedObjects.GetLocalizedString(),
                        MessageBoxButton.OK,
                        MessageBoxImage.Warning);
                    return;
                }
                // Each selected object is sorted by type. Traces are tested first, so an object
                // that is both ScsTrace and T counts as a trace, and any other type is ignored.
                foreach (GlobalId id in ids)
                {
                    var obj = net.OpenObject(id);
                    if (obj is ScsTrace scsTrace)
                    {
                        traces.Add(scsTrace);
                    }
                    else if (obj is T objToDistribute)
                    {
                        objectsForEmbed.Add(objToDistribute);
                    }
                }
            }

            /// <summary>
            /// Построить словарь с трассой и приближающимися к ней объектами.
            /// </summary>
            private void CollectTraceDictionary(
                IReadOnlyList<T> objects,
                IReadOnlyList<ScsTrace> trs,
                IAreaContour room)
            {
                Point3d mainCpPosition = default;
                int objCpInd = default;
                foreach (T obj in objects)
                {
                    // Only the main connection point is used, and objects already linked at it are
                    // skipped.
                    obj.GetMainCpInfo(out mainCpPosition, out objCpInd);
                    if (obj.IsLinked(objCpInd))
                    {
                        continue;
                    }
                    // FindClosestTrace returns double.MaxValue when no trace qualifies, and that
                    // value fails this test.
                    if (FindClosestTrace(out ScsTrace trace, out Point3d closestPnt, out int seg, obj, trs, room) < MaxDistance)
                    {
                        Guard.ThrowIf.Variable.IsNull(trace, nameof(trace));
                        double posInSegment = trace.GetConnSegmentPositionByPoint(seg, closestPnt);
                        // The trace end is decided by exact point equality. For example, a closest
                        // point equal to GetCpPosition(1) gives index 1, and a point in
                        // mid-segment gives -1, which leads to an incut link.
                        int cpInd = closestPnt == trace.GetCpPosition(0) ? 0 : closestPnt == trace.GetCpPosition(1) ? 1 : -1;
                        var t = new ObjectTuple<T>(obj)
                        {
                            Point = closestPnt,
                            TraceCpInd = cpInd,
                            ObjCpInd = objCpInd,
                            SegmentId = seg,
                            PositionInSegment = posInSegment
                        };
                        // Objects are grouped by the id of the trace they will join, and the list
                        // is created on first use.
                        if (!this._traceDict.ContainsKey(trace.AcId))
                        {
                            this._traceDict[trace.AcId] = new List<ObjectTuple<T>>();
                        }
                        this._traceDict[trace.AcId]?.Add(t);
                    }
                }
            }

            /// <summary>
            /// Нужные трассы.
            /// </summary>
            private static double FindClosestTrace(
                out ScsTrace? trace,
                out Point3d closestPoint,
                out int segmentId,
                IAreaObject obj,
                IEnumerable<ScsTrace> traces,
                IAreaContour room)
            {
                // MaxValue here means no trace was found. Callers compare the result with a limit
                // rather than checking whether trace is null.
                double minDistance = double.MaxValue;
                trace = null;
                closestPoint = default;
                segmentId = -1;
                Point3d closestPointInTrace = default;
                int segmentIndex = default;
                foreach (ScsTrace scsTrace in traces)
                {
                    // A trace is skipped if it cannot report a closest connection point to the
                    // object's area position, using the given direction and tolerance.
                    if (scsTrace.GetConnClosestPoint(
                        out closestPointInTrace,
                        out segmentIndex,
                        obj.AreaPosition,
                        new Point3d(0, 0, 1),
                        0.005) != ErrCode.AsOk)
                    {
                        continue;
                    }
                    // Closest points outside the room are ignored, so an object is never attached
                    // to a part of a trace lying in another room.
                    if (!room.IsPointInside(closestPointInTrace))
                    {
                        continue;
                    }
                    // The test is strict, so on equal distances the trace met first in the list
                    // wins.
                    double distance = (closestPointInTrace - obj.AreaPosition).Length();
                    if (distance < minDistance)
                    {
                        minDistance = distance;
                        closestPoint = closestPointInTrace;
                        trace = scsTrace;
                        segmentId = segmentIndex;
                    }
                }
                // The returned value is the distance to the chosen point, or double.MaxValue if no
                // trace qualified.
                return minDistance;
            }

            /// <summary>
            /// Handles the LineSplitted event. If the old trace has pending objects, all of them
            /// are moved to the second part, sPart, and their segment ids are shifted.
            /// </summary>
            private void AcadTraceLineSplit(GlobalId fPart, GlobalId sPart, GlobalId oldId)
            {
                if (this._traceDict.TryGetValue(oldId, out List<ObjectTuple<T>>? tList))
                {
                    Guard.ThrowIf.Variable.IsNull(tList, nameof(tList));
                    if (tList.Count > 0)
                    {
                        // The offset is the first tuple's old segment minus the segment that holds
                        // its point in sPart. For example, old segment 5 found in segment 2 gives
                        // an offset of 3, so every pending tuple's SegmentId drops by 3.
                        ScsTrace? trace = this._netFactory.NewNet().OpenObject(sPart) as ScsTrace;
                        var objectTuple = tList.First();
                        int offSet = objectTuple.SegmentId - trace.GetConnSegmentByPoint(objectTuple.Point);
                        tList.ForEach(objectTuple => objectTuple.SegmentId -= offSet);
                        this._traceDict[sPart] = tList;
                    }
                    // The old id is removed even when its list is empty, so no entry is left under
                    // a trace id that has been replaced.
                    this._traceDict.Remove(oldId);
                }
            }

            #endregion
        }
    }
}
