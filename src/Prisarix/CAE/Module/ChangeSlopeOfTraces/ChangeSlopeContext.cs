/*
 * Bundles the inputs of a slope change: the selected slope traces keyed by id, an origin point and
 * the slope angle in radians.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.SlopeTraceKit;
using Prisarix.Utils.Point3d;

namespace Prisarix.CAE.Module.ChangeSlopeOfTraces;

public sealed record ChangeSlopeContext
(
    IReadOnlyDictionary<GlobalId, ISlopeTrace> SelectionSet,
    Point3d OriginPoint,
    double SlopeAngleRadian
);
