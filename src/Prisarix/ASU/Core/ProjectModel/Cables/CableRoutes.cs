using System;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel.Spatial;
using Prisarix.ASU.Core.ProjectModel.Tables;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Guard;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.Spatial;

namespace Prisarix.ASU.Core.ProjectModel.Cables;

/// <summary>
/// The computed routes and lengths of the cable spans, keyed by <see cref="CableSpanKey"/>,
/// with the net faults found on the way.
/// </summary>
public sealed class CableRoutes
{
    /// <summary>
    /// Held for lookup by span key; both maps must come from the same computation.
    /// </summary>
    private readonly ConstantDictionary<CableSpanKey, SpanRoute> _routes;
    private readonly ConstantDictionary<CableSpanKey, SpanLength> _lengths;

    public CableRoutes(
        DateTime at,
        ConstantDictionary<CableSpanKey, SpanRoute> routes,
        ConstantDictionary<CableSpanKey, SpanLength> lengths,
        ImmutableArray<NetFault> netFaults)
    {
        // Default (uninitialised) dictionaries are refused, so _routes and _lengths are always
        // usable.
        Guard.ThrowIf.Argument.IsStructNotInitialized(routes.IsValid, nameof(routes));
        Guard.ThrowIf.Argument.IsStructNotInitialized(lengths.IsValid, nameof(lengths));

        // When the routes were computed.
        this.At = at;

        _routes = routes;
        _lengths = lengths;

        // Not checked: a default array is stored as given.
        this.NetFaults = netFaults;
    }

    public DateTime At { get; }

    public ImmutableArray<NetFault> NetFaults { get; }

    /// <summary>How many spans the table has a route for.</summary>
    public int Count => _routes.Count;

    /// <summary>How many spans have a length that is only estimated.</summary>
    public int EstimatedCount => _lengths.Values.Count(length => length.Estimated);

    /// <summary>How many spans have a route in the state <paramref name="state"/>.</summary>
    public int CountOf(SpanRouteState state) => _routes.Values.Count(route => route.State == state);

    /// <summary>The route of the span <paramref name="span"/>; null when the table has none.</summary>
    public SpanRoute? Of(CableSpanKey span) => _routes.TryGetValue(span, out var route) ? route : null;

    /// <summary>The length of the span <paramref name="span"/>; null when the table has none.</summary>
    public SpanLength? LengthOf(CableSpanKey span) => _lengths.TryGetValue(span, out var length) ? length : null;
}
