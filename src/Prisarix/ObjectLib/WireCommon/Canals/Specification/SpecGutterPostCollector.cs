/*
 * Counts mounting posts for comb gutter mount systems and turns the count into specification
 * objects. CollectObjects groups spec-visible gutter canals by their DbGcMountSystem into one
 * MountPostStructure each. Plain canals add their parent trace to the structure, and canal
 * wrappers are kept apart in their own list. For each structure, Build links traces into runs of
 * co-directional, unbranched traces on the same system. GetPosts then adds the posts estimated
 * from run lengths, the explicit gutter posts, and the posts for vertical wrapper segments. It
 * turns that total into stand, bolting, plate and consumable objects, which then get markers from
 * the filter info.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.NetBuilder;
using Prisarix.CAE;
using Prisarix.CAE.Db.DbMaterialSet;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.Markers;
using Prisarix.Extensions;
using Prisarix.ObjectLib.WireCommon.Canals.Canal;
using Prisarix.ObjectLib.WireCommon.Canals.GutterCanal.GcKnot;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbBoltingUnits;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGcSystem;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbKnot;
using Prisarix.SCS;
using Prisarix.Utils;
using Enumerable = System.Linq.Enumerable;
using Math = System.Math;

namespace Prisarix.ObjectLib.WireCommon.Canals.Specification;

public sealed class SpecGutterPostCollector : IExtraObjectCollector
{
    /// <summary>
    /// Holds one structure per mount system, shared by all traces and wrappers of that system. It
    /// is cleared at the start of each CollectObjects call, so no state carries over between calls.
    /// </summary>
    private readonly IDictionary<DbGcMountSystem, MountPostStructure> _dic = new Dictionary<DbGcMountSystem, MountPostStructure>();

    public HashSet<IDbSpecificationObject> CollectObjects(IAcadNet net, HashSet<IDbSpecificationObject> objList,
        HashSet<IDbSpecificationObject> rootSpecObjects, IMarkersFiltersInfo specFiltersInfo)
    {
        _dic.Clear();
        var res = new HashSet<IDbSpecificationObject>();
        foreach (var specObject in objList)
        {
            // Wrappers do their own visibility and IsSpec filtering in AddWrapper.
            if (specObject is ScsCanalSpecificationWrapper wrapper)
            {
                AddWrapper(wrapper, specFiltersInfo, net);
            }
            else if (specObject is ScsGutterCanal gcCanal && specFiltersInfo.ShowObject(gcCanal) &&
                     gcCanal.IsSpec)
            {
                // A gutter canal whose parent is not a trace object adds no posts.
                if (gcCanal.ParentObject is not ITraceObject traceObject)
                {
                    continue;
                }

                var mS = gcCanal.Db;
                if (mS is null)
                {
                    continue;
                }

                if (!_dic.TryGetValue(mS, out var structure))
                {
                    structure = new MountPostStructure(net, mS);
                    _dic.Add(mS, structure);
                }

                Guard.ThrowIf.Variable.IsNull(structure, nameof(structure));
                // Each trace object is kept only once per mount system, even when several canals
                // share it.
                if (!structure.Traces.Contains(traceObject))
                {
                    structure.Traces.Add(traceObject);
                }
            }
        }

        // Build must run before GetPosts, because GetPosts reads only the runs that Build fills.
        foreach (var structure in _dic.Values)
        {
            Guard.ThrowIf.Variable.IsNull(structure, nameof(structure));
            structure.Build();
            res.UnionWith(structure.GetPosts());
        }

        // Only result objects that implement IMarkableObject get markers.
        Enumerable.OfType<IMarkableObject>(res).ForEach(specFiltersInfo.SetMarkersToObject);
        return res;
    }

    /// <summary>
    /// Stores the wrapper on its mount system's structure, where CollectPostsForWrappers uses it.
    /// Wrappers are added without a duplicate check.
    /// </summary>
    private void AddWrapper(ScsCanalSpecificationWrapper wrapper, IMarkersFiltersInfo specFiltersInfo, IAcadNet net)
    {
        if (wrapper.Canal is not ScsGutterCanal gcCanal || !specFiltersInfo.ShowObject(gcCanal) || !gcCanal.IsSpec)
        {
            return;
        }

        var mountSystem = gcCanal.Db;
        if (mountSystem is null)
        {
            return;
        }

        if (!_dic.TryGetValue(mountSystem, out var structure))
        {
            structure = new MountPostStructure(net, mountSystem);
            _dic.Add(mountSystem, structure);
        }

        Guard.ThrowIf.Variable.IsNull(structure, nameof(structure));
        structure.CanalWrappers.Add(wrapper);
    }

    private sealed class MountPostStructure
    {
        private readonly IAcadNet _net;

        public MountPostStructure(IAcadNet net, DbGcMountSystem mSystem)
        {
            _net = net;
            MountSystem = mSystem;
        }

        public List<ITraceObject> Traces { get; } = new();
        
        public List<ScsCanalSpecificationWrapper> CanalWrappers { get; } = new();

        /// <summary>
        /// Each run is counted on its own. A trace that is not an ScsTrace adds Length / MountFreq
        /// / 1000 when its canal is spec-marked. An ScsTrace with explicit gutter posts adds one
        /// post per distinct post id. Any other ScsTrace adds SlopedLength / MountFreq / 1000, plus
        /// two posts for each inner section joint. Example: SlopedLength 4500, MountFreq 1.5 and
        /// SegmentCount 3 give 3.0, which rounds to 4, plus 2 * 2 = 8.
        /// </summary>
        public List<IDbSpecificationObject> GetPosts()
        {
            double count = 0;

            foreach (var sequentialTraces in _sequentialTraces)
            {
                var postCount = 0d;
                var lastGascadeCount = 0;
                var underGascadeCount = 0;

                // This dictionary is rebuilt for every run, so a post shared by two runs is
                // counted in both.
                var posts = new Dictionary<GlobalId, ScsGutterPost>();

                foreach (var trace in sequentialTraces)
                {
                    if (trace is not ScsTrace scsTrace)
                    {
                        if (trace?.GetChild<ScsCanal>() is {IsSpec: true} canal)
                        {
                            var frequency = canal.MountFreq;
                            if (frequency > 0)
                            {
                                postCount += trace.Length / frequency / 1000;
                            }
                        }

                        continue;
                    }

                    var mountPosts = scsTrace.MountGutterPosts;
                    if (mountPosts.Count > 0)
                    {
                        foreach (var mountPost in mountPosts)
                        {
                            if (!posts.ContainsKey(mountPost.AcId))
                            {
                                posts.Add(mountPost.AcId, mountPost);
                                lastGascadeCount++;
                            }
                        }
                    }
                    else
                    {
                        // Считают без учета секций!
                        if (scsTrace.KnsWrapper.MountFreq > 0)
                        {
                            postCount += scsTrace.SlopedLength / scsTrace.KnsWrapper.MountFreq / 1000;
                        }
                        underGascadeCount += scsTrace.SegmentCount - 1;
                    }
                }

                // Rounding by Ceiling(x + 0.5) always adds at least one post: 3.0 becomes 4, 3.4
                // becomes 4 and 3.6 becomes 5. A zero sum stays zero because of the guard.
                if (postCount > 0)
                {
                    // учет округления
                    postCount = Math.Ceiling(postCount + 0.5);
                }

                // Joint posts and explicit posts are added after rounding, so they are never
                // rounded.
                postCount += underGascadeCount * 2;
                postCount += lastGascadeCount;

                count += postCount;
            }

            count += CollectPostsForWrappers();

            return GetPost(count);
        }

        /// <summary>
        /// Every object's quantity comes from the single total count. The stand set is added once,
        /// and bolting, plate material and consumables are added once per plain.
        /// </summary>
        private List<IDbSpecificationObject> GetPost(double count)
        {
            var objects = new List<IDbSpecificationObject>();

            if (MountSystem.Stand != null)
            {
                objects.AddRange(DbScsGutterUtilitySetBoM.GetChildDbObjects(_net, MountSystem.Stand, count));
            }

            foreach (var plain in MountSystem.Plains)
            {
                if (plain.DbShelfSelection != null)
                {
                    var scsGutterBoltingType = new ScsGutterBolting(_net)
                    {
                        DbId = plain.DbShelfSelection.DbId,
                    };
                    // For bolt fastening, one bolting piece serves as many posts as whole plain
                    // profiles fit in the shelf profile. Example: 3000 / 400 = 7.5 truncates to 7,
                    // so 20 posts need Ceiling(20 / 7) = 3 pieces. A shelf shorter than the plain
                    // profile, or one with a non-positive length, gives 0.
                    if (plain.DbShelfSelection.СanalBoltingType == ScsGutterBoltingTypeEnum.BOULT)
                    {
                        var profileLength = plain.DbShelfSelection.ProfileLength;
                        if (profileLength < plain.DbProfileLength || profileLength <= 0)
                        {
                            scsGutterBoltingType.SpecCount = 0;
                        }
                        else
                        {
                            var length = (int)(profileLength / plain.DbProfileLength);
                            scsGutterBoltingType.SpecCount = Math.Ceiling(count / length);
                        }
                    }
                    else
                    {
                        // Any other bolting type takes one unit per post.
                        scsGutterBoltingType.SpecCount = count;
                    }

                    objects.Add(scsGutterBoltingType);
                }
                else if (MountSystem.Stand?.StandType == DbGcKnotStandType.PLATE_FC)
                {
                    // при муфте спецификация на плиту
                    if (MountSystem.Stand.Stand?.Material != null)
                    {
                        // The plate material amount is the plain width times the post count,
                        // divided by 1000. For example, width 200 and 10 posts give 2.
                        var materialUtility = new CaeMaterialUtility(_net)
                        {
                            DbId = MountSystem.Stand.Stand.Material.DbId,
                            SpecCount = plain.WidthSelection * count / 1000
                        };
                        objects.Add(materialUtility);
                    }
                }

                // расходники в плоскости
                objects.AddRange(DbUtilityUnit.GetUtilities(plain, count));
            }

            return objects;
        }

        private DbGcMountSystem MountSystem { get; }

        /// <summary>
        /// Visited set shared by the whole Build pass, so a trace joins at most one run.
        /// </summary>
        private List<ITraceObject> ProceededTraces { get; } = new();

        /// <summary>
        /// Each inner list is one run of linked traces, in the order they were reached.
        /// </summary>
        private readonly List<List<ITraceObject>> _sequentialTraces = new();

        /// <summary>
        /// Each trace in Traces that no earlier run has reached starts a new run. The stack walk
        /// follows continuations from GetNextStraightSegments, so a run can include traces on this
        /// mount system that never appeared in Traces.
        /// </summary>
        internal void Build()
        {
            ProceededTraces.Clear();
            _sequentialTraces.Clear();
            foreach (var trace in Traces)
            {
                if (ProceededTraces.Contains(trace))
                {
                    continue;
                }

                var localTraces = new List<ITraceObject>();
                _sequentialTraces.Add(localTraces);

                var notProceedTraces = new Stack<ITraceObject>();
                notProceedTraces.Push(trace);
                while (!notProceedTraces.IsEmpty())
                {
                    var nextTrace = notProceedTraces.Pop();
                    Guard.ThrowIf.Variable.IsNull(nextTrace, nameof(nextTrace));
                    localTraces.Add(nextTrace);
                    // The iterator is lazy: the popped trace is marked visited when enumeration
                    // starts, before any continuation is pushed.
                    var traces = GetNextStraightSegments(nextTrace);
                    foreach (var t in traces)
                    {
                        notProceedTraces.Push(t);
                    }
                }
            }
        }

        /// <summary>
        /// Groups vertical wrapper segments by parent object, so each vertical structure is counted
        /// separately. Wrappers with no parent object or with a non-vertical segment are ignored.
        /// </summary>
        private double CollectPostsForWrappers()
        {
            if (CanalWrappers.IsEmpty())
            {
                return 0;
            }

            var segmentsByParentObjects = new Dictionary<IAcadObject, List<IVerticalStructSegment>>();
            foreach (var wrapper in CanalWrappers)
            {
                if (wrapper.Segment.ParentObject is null)
                {
                    continue;
                }

                if (wrapper.Segment is not IVerticalStructSegment verticalSegment)
                {
                    continue;
                }

                segmentsByParentObjects.GetOrAdd(wrapper.Segment.ParentObject, () => new List<IVerticalStructSegment>())
                    ?.Add(verticalSegment);
            }

            return segmentsByParentObjects.Values
                .Sum(segments => CollectPostsForSegments(segments));
        }

        /// <summary>
        /// After sorting by lower height, a segment whose HeightDown matches the previous segment's
        /// HeightUp (within epsilon) adds to the current group. A gap closes the group, which is
        /// rounded on its own. With MountFreq 1, segments 0–3000 and 3000–6000 give 6, which rounds
        /// to 7. If the second segment starts at 3500, each group is 3, rounded to 4, for a total
        /// of 8.
        /// </summary>
        private double CollectPostsForSegments(List<IVerticalStructSegment> segments)
        {
            if (segments.IsEmpty())
            {
                return 0;
            }

            double res = 0;

            segments.Sort((s1, s2) => s1.HeightDown.CompareTo(s2.HeightDown));
            var length = 0d;
            // Starting from the first segment's own lower height means the first segment never
            // closes an empty group. Segments that are not IScsWireTraceSegment are skipped and
            // leave lastHeight unchanged.
            var lastHeight = segments[0].HeightDown;
            foreach (var segment in segments)
            {
                if (segment is not IScsWireTraceSegment scsSegment)
                {
                    continue;
                }

                if (!segment.HeightDown.EqualsWithEpsilon(lastHeight))
                {
                    res += CalculatePostCount(length);
                    length = 0;
                }

                if (scsSegment.Canal?.MountFreq > 0)
                {
                    length += segment.Length / scsSegment.Canal.MountFreq / 1000;
                }

                lastHeight = segment.HeightUp;
            }

            res += CalculatePostCount(length);
            return res;
        }

        /// <summary>
        /// Uses the same rounding rule as the runs in GetPosts. A non-positive length gives no
        /// posts.
        /// </summary>
        private double CalculatePostCount(double count)
        {
            if (count <= 0)
            {
                return 0;
            }

            // учет округления
            return Math.Ceiling(count + 0.5);
        }

        /// <summary>
        /// Получить трассу для вычисления выбора опор
        /// относительно результирующей трассы и указанного узла.
        /// </summary>
        /// <param name="trace">Элемента прокладки.</param>
        /// <returns>Итератор трасс.</returns>
        private IEnumerable<ITraceObject> GetNextStraightSegments(ITraceObject trace)
        {
            if (ProceededTraces.Contains(trace))
            {
                yield break;
            }

            ProceededTraces.Add(trace);
            var nodes = GetNodes(trace as AcadNode);
            foreach (var nodeId in nodes)
            {
                var gutterTraces = GetNextTracesFromNode(nodeId, trace.Net);
                var connectedMountCount = 0;
                var inLineMountSystems = new List<ITraceObject>();
                foreach (var nextTrace in gutterTraces)
                {
                    // Other traces at the node that carry any gutter mount system are counted.
                    // Only those on this structure's system are kept as candidates.
                    if (!ReferenceEquals(nextTrace, trace) && TryGetBranchMountSystem(nextTrace, out var mountSystem))
                    {
                        if (mountSystem == MountSystem)
                        {
                            inLineMountSystems.Add(nextTrace);
                        }

                        connectedMountCount++;
                    }
                }

                // A node where two or more mounted traces meet is a branch, so the run stops at
                // that node.
                if (connectedMountCount > 1)
                {
                    continue;
                }

                foreach (var nextTrace in inLineMountSystems)
                {
                    Guard.ThrowIf.Variable.IsNull(nextTrace, nameof(nextTrace));
                    if (ProceededTraces.Contains(nextTrace))
                    {
                        continue;
                    }

                    // The run continues only if this trace has no ScsCanal child, or its canal
                    // belongs to this structure's mount system.
                    if (trace.GetChild<ScsCanal>() is { } canal && canal.Db != MountSystem)
                    {
                        continue;
                    }

                    if (!IsParallelTraces(trace, nextTrace, nodeId))
                    {
                        continue;
                    }

                    yield return nextTrace;
                    // Only the first unvisited co-directional candidate is taken at each node.
                    break;
                }
            }
        }

        /// <summary>
        /// Узнать действительно ли объекты сонаправленны?
        /// </summary>
        /// <param name="trace">Сегмент трассы.</param>
        /// <param name="nextTrace">Следующий сегмент трассы.</param>
        /// <param name="nodeId">Идентификатор общего узла сегментов.</param>
        /// <returns>true - объекты сонаправлены.</returns>
        private bool IsParallelTraces(INetObject trace, ITraceObject nextTrace, GlobalId nodeId)
        {
            // Only ScsTrace pairs are ever treated as co-directional.
            if (trace is not ScsTrace scsTrace)
            {
                return false;
            }

            if (nextTrace is not ScsTrace nextScsTrace)
            {
                return false;
            }

            // Each trace's connection point index at the shared node selects which of its ends is
            // compared.
            var cpIndex = scsTrace.Net.WoHlGraphIterator.GetCpIndexByNode(nodeId, scsTrace.AcId);
            var nextCpIndex = nextScsTrace.Net.WoHlGraphIterator.GetCpIndexByNode(nodeId, nextScsTrace.AcId);

            var startPoint = FittingData.GetTraceEndInfo(scsTrace.AcId, cpIndex, trace.Net);
            var endPoint = FittingData.GetTraceEndInfo(nextScsTrace.AcId, nextCpIndex, trace.Net);
            // PI / 18 is 10 degrees, so angles below 10 or above 170 degrees count as
            // co-directional. For example, 175 degrees gives true and 90 degrees gives false.
            var res = MathUtils.AngleBetweenVectors(startPoint, endPoint);
            if (res > Math.PI - Math.PI / 18)
            {
                return true;
            }

            if (res < Math.PI / 18)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The result includes both connection objects and element objects at the node that open as
        /// trace objects. It can contain the calling trace itself, which GetNextStraightSegments
        /// excludes.
        /// </summary>
        private List<ITraceObject> GetNextTracesFromNode(GlobalId nodeId, IAcadNet acadNet)
        {
            acadNet.WoHlGraphIterator.GetNodeObjects(out var connObjects, out var elemObjects, nodeId);
            Guard.ThrowIf.Variable.IsNull(connObjects, nameof(connObjects));
            Guard.ThrowIf.Variable.IsNull(elemObjects, nameof(elemObjects));
            var objects = new List<GlobalId>();
            objects.AddRange(connObjects);
            objects.AddRange(elemObjects);
            var res = new List<ITraceObject>();
            foreach (var objectId in objects)
            {
                if (acadNet.OpenObject(objectId) is ITraceObject traceObject)
                {
                    res.Add(traceObject);
                }
            }

            return res;
        }


        /// <summary>
        /// A null object or a null id returns an empty list, so the caller finds no continuation.
        /// </summary>
        private List<GlobalId> GetNodes(IAcadObject acadNode)
        {
            var res = new List<GlobalId>();
            if (acadNode is null)
            {
                return res;
            }

            if (acadNode.AcId.IsNull)
            {
                return res;
            }

            acadNode.Net.WoHlGraphIterator.GetNodes(out var nodes, acadNode.AcId);
            Guard.ThrowIf.Variable.IsNull(nodes, nameof(nodes));
            res.AddRange(nodes);
            return res;
        }
    }

    /// <summary>
    /// A non-vertical trace takes its mount system from its canal's Db, when that Db is a gutter
    /// mount system. A vertical trace returns the system of its first recursive vertical segment
    /// that has non-zero length, is a wire trace segment, and has a gutter mount system canal.
    /// </summary>
    internal static bool TryGetBranchMountSystem(ITraceObject nodeObject,
        [MaybeNullWhen(false)] out DbGcMountSystem mountSystem)
    {
        Guard.ThrowIf.Argument.IsNull(nodeObject, nameof(nodeObject));

        if (nodeObject is not ITraceVertical verticalTrace)
        {
            mountSystem = nodeObject.GetChild<IScsCanal>()?.Db as DbGcMountSystem;
            return mountSystem is not null;
        }

        var segments = verticalTrace.GetChildrenRecursively<IVerticalStructSegment>();
        foreach (var segment in segments)
        {
            if (segment.Length.IsZero())
            {
                continue;
            }

            if (segment is not IScsWireTraceSegment scsTraceSegment)
            {
                continue;
            }

            if (scsTraceSegment.Canal?.Db is DbGcMountSystem system)
            {
                mountSystem = system;
                return true;
            }
        }

        mountSystem = null;
        return false;
    }
}
