using Prisarix.Acad;
using Prisarix.ASU.Core.ProjectModel.Cables;
using Prisarix.Common.Nets;
using Prisarix.ObjectLib.Spatial.Cad.Objects;
using Prisarix.ObjectLib.WireCommon.PathEstimation;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.ASU.AddIn.Cables;

public sealed partial class CableRouting
{
    /// <summary>
    /// Ищет кратчайший путь по трассам между знаками концов спана. Найденный путь даёт маршрут
    /// <see cref="SpanRouteState.Routed"/> с длиной и участками и сегмент шины с его трассами;
    /// иначе - маршрут с причиной и без сегмента.
    /// </summary>
    private (SpanRoute Route, BusSegmentItem? BusSegment) PathBetween(CableSpan span, IPlanNode from, IPlanNode to)
    {
        // A sign on a sheet with no traces cannot be routed at all.
        if (!_tracedSheets.Contains(from.AcId.paperId) || !_tracedSheets.Contains(to.AcId.paperId))
            return (new SpanRoute(SpanRouteState.NoTraces, 0), null);

        var starts = JointsOf(from);
        // The end whose sign touches no trace is the one the route is stuck at.
        if (starts.IsEmpty) return (new SpanRoute(SpanRouteState.NotJoined, 0, span.From), null);

        var ends = JointsOf(to);
        if (ends.IsEmpty) return (new SpanRoute(SpanRouteState.NotJoined, 0, span.To), null);

        List<ITraceSegment>? shortest = null;
        var shortestLength = double.MaxValue;
        foreach (var start in starts)
        {
            var ways = WaysFrom(start);
            foreach (var end in ends)
            {
                var way = ways.GetWay(end);
                if (!way.IsExist()) continue;

                var segments = SegmentsOf(way);
                var length = segments.Sum(segment => segment.Length);
                // Of several joint pairs the shortest path wins; an equal one found later is dropped.
                if (length >= shortestLength) continue;

                shortest = segments;
                shortestLength = length;
            }
        }

        if (shortest is null) return (new SpanRoute(SpanRouteState.NoPath, 0), null);

        // A geometric segment sums its trace segments, so its length is the path's own.
        BusSegmentItem busSegment = new(_net, 0, string.Empty)
        {
            TraceRoutingMethod = TraceRoutingMethodEnum.Geometric,
            FromPoint = from,
            ToPoint = to,
        };
        busSegment.Segments.AddRange(shortest);

        var route = new SpanRoute(SpanRouteState.Routed, busSegment.Length) { Legs = RouteLegs.Of(shortest) };
        return (route, busSegment);
    }

    /// <summary>
    /// Сегменты трасс пути в порядке обхода; сегмент, общий для нескольких мостов, берётся один раз.
    /// </summary>
    private static List<ITraceSegment> SegmentsOf(DijkstraShotestWay way)
    {
        List<ITraceSegment> segments = new();
        foreach (var bridge in way.bridges)
        {
            if (bridge.Segment is ITraceSegment segment && !segments.Contains(segment))
                segments.Add(segment);
        }
        return segments;
    }
}
