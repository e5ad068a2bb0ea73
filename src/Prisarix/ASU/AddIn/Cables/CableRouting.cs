using Prisarix.Acad;
using Prisarix.ASU.Core.ProjectModel.Cables;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.Nets;
using Prisarix.ObjectLib.Spatial.Cad.Objects;
using Prisarix.ObjectLib.WireCommon.CaeFider.GroupRouter;
using Prisarix.ObjectLib.WireCommon.CaeFider.Model;
using Prisarix.ObjectLib.WireCommon.PathEstimation;
using Prisarix.SCS;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

namespace Prisarix.ASU.AddIn.Cables;

/// <summary>
/// Прокладывает трассы спанов кабелей по кабельному графу между знаками их концов на планах и считает длину
/// каждого спана. Результат - <see cref="CablePaths"/>: маршруты, длины и сегменты трасс.
/// </summary>
public sealed partial class CableRouting
{
    /// <summary>Сколько миллиметров в метре.</summary>
    private const double MillimetresInMetre = 1000;

    private readonly Prisarix.Acad.IAcadNet _net;
    private readonly PlanSigns _signs;
    private readonly CableEstimates _estimates;
    private readonly WireBlockerDijkstraFilter _filter;

    /// <summary>Листы, на которых есть трассы.</summary>
    private readonly ConstantSet<int> _tracedSheets;

    /// <summary>Уже найденные узлы-соединения знаков на планах.</summary>
    private readonly Dictionary<IPlanNode, ImmutableArray<IJointObject>> _joints = new();

    /// <summary>Уже найденные пути из каждого узла.</summary>
    private readonly Dictionary<IJointObject, DijkstraResult> _ways = new();

    private CableRouting(IAcadNet net, CableSheets sheets)
    {
        _net = net;
        _signs = new PlanSigns(net, sheets);
        _estimates = new CableEstimates(net, sheets);
        _filter = new WireBlockerDijkstraFilter(net, null);
        _tracedSheets = net.GetNodes<IScsTrace>().Select(trace => trace.AcId.paperId).ToConstantSet();
    }

    /// <summary>Прокладывает трассы спанов и считает длину каждой.</summary>
    /// <exception cref="ArgumentNullException"></exception>
    public static CablePaths Route(IAcadNet net, ImmutableArray<CableLine> lines, CableSheets sheets)
    {
        Guard.ThrowIf.Argument.IsNull(net);
        Guard.ThrowIf.Argument.IsNull(sheets);

        // The Dijkstra state is initialised once, before any span is routed, so that the paths
        // cached in _ways all come from the same state.
        net.DijkstraAlgorithm.Initialize();

        // One routing object serves every span, so sign joints and the paths from each joint are
        // found only once per call.
        CableRouting routing = new(net, sheets);
        var routes = ConstantDictionary.CreateBuilder<CableSpanKey, SpanRoute>();
        var lengths = ConstantDictionary.CreateBuilder<CableSpanKey, SpanLength>();
        var busSegments = ConstantDictionary.CreateBuilder<CableSpanKey, BusSegmentItem>();
        foreach (var span in lines.SelectMany(line => line.Spans))
        {
            var (route, busSegment) = routing.PathOf(span);
            // TryAdd keeps the first result for a key, so a later span with the same key is still
            // routed but its route is dropped.
            routes.TryAdd(span.Key, route);
            if (busSegment is not null) busSegments.TryAdd(span.Key, busSegment);

            var length = routing.LengthOf(span, route);
            // A span whose length cannot be taken gets no entry in lengths, while its route is
            // still stored.
            if (length is not null) lengths.TryAdd(span.Key, (SpanLength)length);
        }

        return new CablePaths(routes.MoveToConstant(), lengths.MoveToConstant(), busSegments.MoveToConstant());
    }

    /// <summary>
    /// Прокладывает спан между знаками его концов; когда трассы нет, маршрут получает оценку длины.
    /// </summary>
    private (SpanRoute Route, BusSegmentItem? BusSegment) PathOf(CableSpan span)
    {
        var from = _signs.Of(span.From.Place);
        // A missing sign at either end gives a NoSign route with zero estimate, naming the end
        // that lacks it.
        if (from is null) return (new SpanRoute(SpanRouteState.NoSign, 0, span.From), null);

        var to = _signs.Of(span.To.Place);
        if (to is null) return (new SpanRoute(SpanRouteState.NoSign, 0, span.To), null);

        var (route, busSegment) = PathBetween(span, from, to);
        // Only a route without a bus segment gets an estimate from the signs, so a found trace
        // keeps its own length.
        return busSegment is null
            ? (route with { EstimatedMm = _estimates.Between(from, to) }, null)
            : (route, busSegment);
    }

    /// <summary>
    /// Длина спана в метрах и с запасом прокладки. Нет длины - нет значения.
    /// </summary>
    private SpanLength? LengthOf(CableSpan span, SpanRoute route)
    {
        var millimetres = CableLengthSource.Millimetres(span, route);
        if (millimetres is not { } length) return null;

        // A throwaway segment set to formula calculation is used only to read the spare allowance
        // for this length.
        BusSegmentItem trace = new(_net, 0, string.Empty)
        {
            TraceRoutingMethod = TraceRoutingMethodEnum.FormulaCalculation,
            Length = length,
        };

        // The length goes from millimetres to metres rounded to two places, so 12345 mm becomes
        // 12.35 m.
        return new SpanLength(Math.Round(trace.Length / MillimetresInMetre, 2), trace.LengthWithSafePrp,
            CableLengthSource.IsEstimate(span, route));
    }

    /// <summary>Узлы-соединения знака: его собственные узлы и узел главного объекта.</summary>
    private ImmutableArray<IJointObject> JointsOf(IPlanNode sign)
    {
        // Joints are cached per sign, so the main-object lookup runs once per sign.
        if (_joints.TryGetValue(sign, out var cached)) return cached;

        var joints = sign.Nodes.OfType<IJointObject>().ToList();

        GlobalId main = default;
        _net.WoHlGraphIterator.GetMainObjectNode(ref main, sign.AcId);
        // The main object's node is added only when it exists, is a joint, and is not already
        // among the sign's own nodes.
        if (!main.IsNull && _net.OpenObject(main) is IJointObject mainJoint && !joints.Contains(mainJoint))
            joints.Add(mainJoint);

        // Only nodes the Dijkstra graph accepts as joints are kept, so the result can be empty.
        var result = joints.Where(_net.DijkstraAlgorithm.Algorithm.IsJoint).ToImmutableArray();
        _joints.Add(sign, result);
        return result;
    }

    /// <summary>Пути из узла до всех мест графа.</summary>
    private DijkstraResult WaysFrom(IJointObject start)
    {
        // Paths are cached per start joint, so spans sharing an end run Dijkstra only once.
        if (_ways.TryGetValue(start, out var cached)) return cached;

        var result = _net.DijkstraAlgorithm.DoDijkstra(start, _filter);
        _ways.Add(start, result);
        return result;
    }
}
