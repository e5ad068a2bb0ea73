/*
 * Links positioned area objects to the area contours that contain them, and answers
 * point-in-contour and objects-inside-contour queries for a net. AttachObjectsToFloor runs once
 * per net, guarded by a flag on the net's model area data. It buckets contours and objects by
 * paperId, then links each bucket separately, so objects never link to contours on another paper.
 * GetAreaForPoint loads contours of one type per paper from the object bank and caches them in the
 * model area data. GetObjectsInsideArea queries the object bank directly each time and uses no
 * cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Net;
using Prisarix.Common.Guard;
using Prisarix.Common.Nets;
using Prisarix.Extensions;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.NetTools;
[Component]
internal sealed class AcadNetAreaContourAttacher : IAcadNetAreaContourAttacher
{
    /// <summary>
    /// Used only to check whether a paper's database is open before contours or objects of that
    /// paper are read.
    /// </summary>
    private readonly IAcadDBSetter _acadDBSetter;
    private readonly IObjectBankCollection _objectBankCollection;

    public AcadNetAreaContourAttacher(IAcadDBSetter acadDBSetter, IObjectBankCollection objectBankCollection)
    {
        ThrowIf.Argument.IsNull(objectBankCollection, nameof(objectBankCollection));
        ThrowIf.Argument.IsNull(acadDBSetter, nameof(acadDBSetter));
        _acadDBSetter = acadDBSetter;
        _objectBankCollection = objectBankCollection;
    }

    public void AttachObjectsToFloor(IAcadNet net)
    {
        // The flag is set only after linking completes, so an exception during linking leaves it
        // false and the next call redoes the work.
        if (((IModelAreaDataInternal)net.ModelAreaData).ObjectAttahed)
            return;

        var areaInfolList = new List<AreaInfo>();
        areaInfolList.AddRange(GetAreaInfoGroupedByPaper(net));
        AttachAreaObjectsToAreaContour(areaInfolList);
        ((IModelAreaDataInternal)net.ModelAreaData).ObjectAttahed = true;
    }

    private static void AttachAreaObjectsToAreaContour(IReadOnlyCollection<AreaInfo> areaInfos)
    {
        // The type set spans all papers, so every object starts with the same set of contour
        // types, even types absent from its own paper.
        HashSet<Type> contourTypes = CollectContourTypes(areaInfos);
        foreach (AreaInfo areaInfo in areaInfos)
        {
            LinkObjects(areaInfo, contourTypes);
        }
    }

    private static HashSet<Type> CollectContourTypes(IReadOnlyCollection<AreaInfo> areaInfos)
    {
        return areaInfos.SelectMany(a => a.AreaContourList).Select(c => c.GetType()).ToHashSet();
    }

    /// <summary>Осуществляет связь контуров и объектов предварительно заполненных в areaInfo</summary>
    private static void LinkObjects(AreaInfo areaInfo, IReadOnlyCollection<Type> contourTypes)
    {
        //Считаем глубину контуров для дальнейшей проверки

        Dictionary<IAreaContour, int> nestingDepth = areaInfo.AreaContourList
            .ToDictionary(
                c => c,
                c => areaInfo.AreaContourList.Count(other => other != c && other.GetType() == c.GetType() && other.IsPointInside(c.AreaPosition)));

        // Example of the depth count: same-type contours A ⊃ B ⊃ C, each position inside its outer
        // ones, give depths A=0, B=1, C=2.
        foreach (IAreaObject? areaObject in areaInfo.AreaObjectList)
        {
            // Seeded only when still null, so a set assigned earlier is kept as is.
            areaObject.AreaContoursTypeAttached ??= new HashSet<Type>(contourTypes);
            List<IAreaContour> containerContours =
                areaInfo.AreaContourList.Where(c => !ReferenceEquals(areaObject, c) && c.IsPointInside(areaObject.AreaPosition)).ToList();
            foreach (IAreaContour? c in containerContours)
            {
                // Every containing contour records the object, while the object itself keeps only
                // one contour per type.
                c.AreaObjects.Add(areaObject);
            }
            foreach (IGrouping<Type, IAreaContour> group in containerContours.GroupBy(c => c.GetType()))
            {
                // For an object inside A and B above, B wins with depth 1. On equal depths, MaxBy
                // keeps the first contour in list order.
                IAreaContour maxDepthContour = group.MaxBy(c => nestingDepth[c])!;
                areaObject.AreaContours.Add(maxDepthContour);
            }
        }
    }

    /// <summary>Группируем информацию об контурах и объектах по paperId</summary>
    private IEnumerable<AreaInfo> GetAreaInfoGroupedByPaper(IAcadNet net)
    {
        var areaInfos = new Dictionary<int, AreaInfo>();
        foreach (INode node in net.Nodes)
        {
            if (node is not IAcadObject acadObject)
                continue;
            // Buckets are keyed by AcId.paperId, one AreaInfo per paper.
            AreaInfo areaInfo = areaInfos.GetOrAdd(acadObject.AcId.paperId, new AreaInfo());
            if (node is IAreaContour contour)
            {
                // Clearing before refilling keeps repeated runs from adding duplicate links.
                contour.AreaObjects.Clear();
                areaInfo.AreaContourList.Add(contour);
            }
            // Objects whose IsPosition is false are left out and get no contours.
            if (node is IAreaObject areaObject && areaObject.IsPosition)
            {
                areaObject.AreaContours.Clear();
                areaInfo.AreaObjectList.Add(areaObject);
            }
        }
        return areaInfos.Values;
    }

    public T? GetAreaForPoint<T>(IAcadNet net, Point3d pos, int paperId, bool doPaperBankLoading)
        where T : class, IAreaContour
    {
        ThrowIf.Argument.IsNull(net, nameof(net));

        // A paper whose database is not open gives null without touching the cache.
        if (!_acadDBSetter.IsOpenedDB(paperId))
        {
            return null;
        }

        IModelAreaDataInternal modelAreaData = (IModelAreaDataInternal)net.ModelAreaData;
        Dictionary<Type, List<IAreaContour>> cacheForPaper = modelAreaData.GetCacheForPaper(paperId);
        if (cacheForPaper.TryGetValue(typeof(T), out List<IAreaContour>? value))
        {
            // A cached null list for the type is treated as "no contours" and returns null.
            if (value is null)
            {
                return null;
            }
            // Returns the first contour in list order that contains pos, not the most deeply
            // nested one.
            return value.OfType<T>().FirstOrDefault(countour => countour.IsPointInside(pos));
        }
        List<IAreaContour> areaSpaces =
            GetTypedContours(typeof(T), net, paperId, doPaperBankLoading);
        // Caches the result even when it is empty, so later calls for this paper and type skip the
        // object bank.
        modelAreaData.CacheRoomContour(paperId, typeof(T), areaSpaces);
        return areaSpaces.OfType<T>().FirstOrDefault(countour => countour.IsPointInside(pos));
    }

    private List<IAreaContour> GetTypedContours(Type contourType, IAcadNet net, int paperId, bool doBankLoading)
    {
        var areaContours = new List<IAreaContour>();

        IReadOnlyList<GlobalId> containerids = _objectBankCollection.GetObjects(contourType, paperId, doBankLoading);
        // Ids that do not open to an IAreaContour in this net are dropped.
        areaContours.AddRange(containerids.Select(net.OpenObject).OfType<IAreaContour>());
        return areaContours;
    }

    public List<IAreaObject> GetObjectsInsideArea(IAreaContour contour, Type objType, bool doPaperBankLoading)
    {
        IAcadObject? contourObj = contour;
        // A null contour gives an empty list instead of an exception.
        if (contourObj is null)
            return new List<IAreaObject>();

        IAcadNet areaNet = contourObj.Net;
        // The paper and the net are taken from the contour itself, so only objects on the
        // contour's paper are searched.
        int paperId = contourObj.AcId.paperId;

        if (!_acadDBSetter.IsOpenedDB(paperId))
            return new List<IAreaObject>();

        IReadOnlyList<GlobalId> globalIds = _objectBankCollection.GetObjects(objType, paperId, doPaperBankLoading);
        // Unlike the attach pass, there is no IsPosition filter here; only the contour's position
        // test decides.
        return globalIds.Select(areaNet.OpenObject) //
            .OfType<IAreaObject>() //
            .Where(areaObject => contour.IsPointInside(areaObject.AreaPosition)) //
            .ToList();
    }

    public List<T> GetObjectsInsideArea<T>(IAreaContour contour, bool doPaperBankLoading)
        where T : class, IAreaObject
    {
        // Filters the untyped result to T, so the objType passed down is typeof(T).
        return GetObjectsInsideArea(contour, typeof(T), doPaperBankLoading).OfType<T>().ToList();
    }

    /// <summary>
    /// Per-paper bucket filled by GetAreaInfoGroupedByPaper and consumed by LinkObjects.
    /// </summary>
    private sealed class AreaInfo
    {
        public List<IAreaObject> AreaObjectList { get; } = new();
        public List<IAreaContour> AreaContourList { get; } = new();
    }
}
