/*
 * Snaps trace and element points to an offset of room walls while jigging, and routes traces along
 * those walls. Each helper finds the room contour at a point, builds its outline shifted by
 * DrawTraceOptions.Instance.Offset plus AdditionalOffset, closes it by repeating the first vertex,
 * and projects points onto it. Between clicks the instance remembers the room of the last
 * committed straight segment (RoomId) and the last committed point (_previousPoint). A later click
 * in that same room follows the walls by the shorter way round. Both values are reset whenever
 * TraceRouterService raises JiggerTypeChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Net;
using Prisarix.Acad.ObjectsStuff;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Module.TraceRouter;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Extensions;
using Prisarix.Platform.Localization;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using Point3d = Prisarix.Utils.Point3d;

namespace Prisarix.CAE.Module
{
  [Component]
  internal sealed class WallsRouterJiggerTools : IWallsRouterJiggerTools
  {
    private readonly IAcadArxService _acadArxService;
    private readonly ICwsMathServiceSimplified _cwsMathServiceSimplified;
    private readonly IAcadDBSetter _acadDBSetter;
    private readonly IAcadNetFactory _netFactory;

    /// <summary>
    /// Passed unchanged as the tolerance argument of every GetInsertPointByPickPoint call in this
    /// class.
    /// </summary>
    private const int Tolerance = 1000000;

    private GlobalId RoomId { get; set; }
    private Point3d.Point3d _previousPoint = Point3d.Point3d.Invalid;

    public WallsRouterJiggerTools(IAcadArxService acadArxService, ICwsMathServiceSimplified cwsMathServiceSimplified, IAcadDBSetter acadDBSetter,
       IAcadNetFactory netFactory)
    {
      Guard.ThrowIf.Argument.IsNull(acadDBSetter, nameof(acadDBSetter));
      Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
      Guard.ThrowIf.Argument.IsNull(acadArxService, nameof(acadArxService));
      Guard.ThrowIf.Argument.IsNull(cwsMathServiceSimplified, nameof(cwsMathServiceSimplified));

      _acadArxService = acadArxService;
      _cwsMathServiceSimplified = cwsMathServiceSimplified;
      _acadDBSetter = acadDBSetter;
      _netFactory = netFactory;

      // Clears the remembered room and restarts wall routing from the router's previous point.
      TraceRouterService.JiggerTypeChanged += (_, _) =>
      {
        RoomId = default;
        _previousPoint = TraceRouterService.PrevPointInfo.Point;
      };
    }

    /// <summary>
    /// Added to every offset in GetContourOffsetPoints, on top of the offset asked for.
    /// </summary>
    public double AdditionalOffset { get; set; }

    private T? GetContour<T>(Point3d.Point3d point, IAcadDBSetter acadDBSetter) where T : class, IAreaContour
    {
      int modelId = acadDBSetter.GetCurrentPaperId();
      return _netFactory.NewNet().ModelAreaData.GetAreaForPoint<T>(point, modelId);
    }

    public void OrientTrace(AcadTrace trace)
    {
      Point3d.Point3d[] tracePoints = trace.GetVertices();

      // Needs at least two vertices, because the last segment defines the direction.
      if (tracePoints.Length <= 1)
        return;

      Point3d.Point3d lastPoint = tracePoints[^1];
      Point3d.Point3d prevPoint = tracePoints[^2];

      // The room is looked up at the real last vertex, before it is moved.
      RoomContour? room = GetContour<RoomContour>(lastPoint, _acadDBSetter);

      double vectorLength = (prevPoint - lastPoint).Length();
      // Moves the last point toward the previous one by Point3d.Tolerance. For example, on a
      // segment of length 10 it moves Tolerance/10 of the way along the segment.
      if (vectorLength > 0)
        lastPoint += (prevPoint - lastPoint) * Point3d.Point3d.Tolerance / vectorLength;

      if (room == null)
        return;

      // Uses an offset 2·Tolerance smaller than the configured one, so the outline sits slightly
      // nearer the walls than routed traces.
      var pnts = GetContourOffsetPoints(room, DrawTraceOptions.Instance.Offset - 2 * Point3d.Point3d.Tolerance);
      pnts.Add(pnts[0]);

      InsertedPoint? pntInfo = MathUtils.GetInsertPointByPickPoint(lastPoint, pnts, Tolerance, false);

      if (pntInfo == null)
        return;

      var points = new List<Point3d.Point3d> { prevPoint, lastPoint, pntInfo.PointOnCurve };
      // The turn from the last segment to the wall projection decides the orientation: a clockwise
      // triple gives Clockwise.
      trace.Orientation = AcadContour.IsClockwiseVertices(points) ? Orientation.Clockwise : Orientation.CounterClockwise;
    }

    public void ConnJigNextInput(Point3d.Point3d nextPnt, out Point3d.Point3d[] nextPoints, bool traceFromObject, bool isFinal)
    {
      // Routing starts from the router's previous point until some point has been remembered.
      if (_previousPoint.IsInvalid)
        _previousPoint = TraceRouterService.PrevPointInfo.Point;

      var room = GetContour<RoomContour>(nextPnt, _acadDBSetter);

      // Routing follows the walls only when the cursor is in the room remembered from the last
      // committed straight click. With no room, or a different room, the point is just snapped.
      bool isDifferentRoom = room == null || room.AcId != RoomId;
      // Distinct collapses the doubled point returned when the previous and next projections
      // coincide.
      nextPoints = (isDifferentRoom ? ProcessStraightWay(nextPnt, room, isFinal) : ProcessWayAlongWalls(nextPnt, room, isFinal)).Distinct().ToArray();
    }

    public void ElemJigNextInput(Point3d.Point3d mousePointerPos, out Point3d.Point3d jigPos, double wallOffset)
    {
      var room = GetContour<RoomContour>(mousePointerPos, _acadDBSetter);

      if (room == null)
      {
        jigPos = mousePointerPos;
        return;
      }

      // This writes to the shared options, so the wall offset also applies to later routing and
      // orienting.
      DrawTraceOptions.Instance.Offset = wallOffset;

      var pnts = GetContourOffsetPoints(room, DrawTraceOptions.Instance.Offset);
      pnts.Add(pnts[0]);

      InsertedPoint? pntInfo = MathUtils.GetInsertPointByPickPoint(mousePointerPos, pnts, Tolerance, false);

      jigPos = pntInfo?.PointOnCurve ?? mousePointerPos;
    }

    public void MoveToWall(IEnumerable<GlobalId> objIds)
    {
      var net = _netFactory.NewNet();
      IEnumerable<AcadNode> acadNodes = objIds.Select(id => net.OpenObject(id)).OfType<AcadNode>()
         .Where(an => an.WiseObjectType == WiseObjectType.Sm);

      // One offset is asked for and applied to every Sm node. The nodes are opened only as the
      // loop enumerates them.
      double offset = _acadArxService.acadGetDouble($"\n{LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.ВведитеОтступ)}");
      foreach (var acadNode in acadNodes)
        MoveToWall(acadNode, offset);
    }

    public void MoveToWall(GlobalId objId)
    {
      var acadNode = _netFactory.NewNet().OpenObject(objId) as AcadNode;

      if (acadNode == null || acadNode.WiseObjectType != WiseObjectType.Sm)
        return;

      double offset = _acadArxService.acadGetDouble($"\n{LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.ВведитеОтступ)}");

      MoveToWall(acadNode, offset);
    }

    private void MoveToWall(IAcadNode acadNode, double offset)
    {
      var room = acadNode.GetContour<RoomContour>();
      if (room == null)
        return;

      DrawTraceOptions.Instance.Offset = offset;

      var pnts = GetContourOffsetPoints(room, DrawTraceOptions.Instance.Offset);
      pnts.Add(pnts[0]);

      // The node's AreaPosition is projected onto the offset outline of its own room. It is moved
      // and saved only if a projection is found.
      InsertedPoint? pntInfo = MathUtils.GetInsertPointByPickPoint(acadNode.AreaPosition, pnts, Tolerance, false);

      if (pntInfo == null)
        return;

      acadNode.MoveToPosition(pntInfo.PointOnCurve);
      acadNode.SaveMe();
    }

    private Point3d.Point3d[] ProcessStraightWay(Point3d.Point3d nextPnt, IAcadContour? room, bool isFinal)
    {
      var newPlacePoint = GetNextPoint(nextPnt, room);
      // A preview click returns the snapped point without changing state. A final click commits
      // the room (default when there is none) and the point for the next input.
      if (!isFinal)
        return new[] { newPlacePoint };

      RoomId = room?.AcId ?? default;
      _previousPoint = newPlacePoint;

      return new[] { newPlacePoint };
    }

    private Point3d.Point3d[] ProcessWayAlongWalls(Point3d.Point3d nextPoint, IAcadContour room, bool isFinal)
    {
      // Both the previous and next points are projected onto the closed offset outline and
      // inserted as vertices, so that the path between them can be cut out by index.
      var points = GetContourOffsetPoints(room, DrawTraceOptions.Instance.Offset);
      points.Add(points[0]);

      InsertedPoint? oldPointInfo = MathUtils.GetInsertPointByPickPoint(_previousPoint, points, Tolerance, false);
      if (oldPointInfo == null)
        return new[] { nextPoint };

      _previousPoint = oldPointInfo.PointOnCurve;
      // The previous point is inserted only when its projection is not already a vertex, which
      // avoids a duplicate index.
      if (!points.Contains(_previousPoint))
        points.Insert(oldPointInfo.Index, _previousPoint);

      InsertedPoint? newPointInfo = MathUtils.GetInsertPointByPickPoint(nextPoint, points, Tolerance, false);
      if (newPointInfo == null)
        return new[] { nextPoint };

      nextPoint = newPointInfo.PointOnCurve;
      points.Insert(newPointInfo.Index, nextPoint);

      if (_previousPoint == nextPoint)
        return new[] { _previousPoint, nextPoint };

      // Looked up by value after the second insert, because that insert can shift the previous
      // point's position.
      int prevPntIndex = points.IndexOf(_previousPoint);
      var minPoints = GetMinWay(points, newPointInfo.Index, prevPntIndex);

      // GetMinWay keeps list order, so the path is reversed when it does not start at the previous
      // point.
      if (minPoints[0] != _previousPoint)
        minPoints.Reverse();

      var pnts = minPoints.ToArray();

      // Only a final click moves the starting point for the next segment.
      if (isFinal)
        _previousPoint = nextPoint;

      return pnts;
    }

    public List<Point3d.Point3d> GetContourOffsetPoints(IAcadContour room, double roomOffset)
    {
      // The sign depends on winding, so the offset moves the outline the same way for either
      // direction. For example, Offset 100 plus AdditionalOffset 20 on a clockwise room gives
      // −120.
      double rawOffset = roomOffset + AdditionalOffset;
      double offset = room.IsClockwise ? -rawOffset : rawOffset;
      // With no offset the room's own curve points are returned without calling the math service.
      if (offset.EqualsWithEpsilon(0))
        return room.CurvePnts;

      _cwsMathServiceSimplified.GetOffsetPoints(out var outPnts, offset, room.CurvePnts.ToArray());
      // The service can emit repeated vertices, so duplicates are removed.
      return outPnts.Distinct().ToList();
    }

    /// <summary>
    /// Outside any room the cursor point is used as is.
    /// </summary>
    private Point3d.Point3d GetNextPoint(Point3d.Point3d nextPnt, IAcadContour? room) => room != null ? GetOffsetPoint(nextPnt, room) : nextPnt;

    private Point3d.Point3d GetOffsetPoint(Point3d.Point3d nextPnt, IAcadContour room)
    {
      var points = GetContourOffsetPoints(room, DrawTraceOptions.Instance.Offset);
      points.Add(points[0]);

      InsertedPoint? newPointInfo = MathUtils.GetInsertPointByPickPoint(nextPnt, points, Tolerance, false);

      return newPointInfo?.PointOnCurve ?? nextPnt;
    }

    /// <summary>
    /// When the two lengths are equal, the second way is chosen.
    /// </summary>
    private List<Point3d.Point3d> GetMinWay(IList<Point3d.Point3d> pnts, int endIndex, int startIndex)
    {
      GetWays(pnts, startIndex, endIndex,
         out var firstWay, out var secondWay);

      double firstLength = GetPathLength(firstWay);
      double secondLength = GetPathLength(secondWay);

      return firstLength < secondLength ? firstWay : secondWay;
    }

    /// <summary>
    /// The order of the indices does not matter. The first way is the inclusive run from the lower
    /// index to the higher. The second way runs from the higher index to the list end, then wraps
    /// from index 0 up to the lower index. Union drops the closing copy of the first vertex. For
    /// example, with vertices p0..p4 plus closing p0, a lower index of 1 and a higher index of 3,
    /// the first way is [p1,p2,p3] and the second is [p3,p4,p0,p1].
    /// </summary>
    private static void GetWays(IList<Point3d.Point3d> pnts, int startIndex, int endIndex,
       out List<Point3d.Point3d> firstWay, out List<Point3d.Point3d> secondWay)
    {
      firstWay = pnts
         .Where((pnt, i) => i >= Math.Min(endIndex, startIndex) && i <= Math.Max(endIndex, startIndex))
         .ToList();

      secondWay = pnts.Where((pnt, i) => i >= Math.Max(endIndex, startIndex))
         .Union(pnts.Where((pnt, i) => i <= Math.Min(endIndex, startIndex))).ToList();
    }

    /// <summary>
    /// Sums the lengths of consecutive segments, so a path with one point, or none, has length 0.
    /// </summary>
    private static double GetPathLength(IReadOnlyList<Point3d.Point3d> path) =>
      path.Skip(1).Select((pnt, i) => (pnt - path[i]).Length()).Sum();
  }
}
