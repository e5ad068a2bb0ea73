using System;
using System.Collections.Immutable;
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
}
