using Prisarix.Utils.Point3d;
using System;
using System.Collections.Generic;

namespace Prisarix.Acad;

/// <summary>
/// Service works with paths.
/// </summary>
public interface IAcadTraceManager
{
    /// <summary>
    /// Create link points in specified objects.
    /// </summary>
    /// <typeparam name="TTrace">Trace type.</typeparam>
    /// <param name="fObjId">Ugo Id.</param>
    /// <param name="sObjId">Ugo Id.</param>
    /// <returns>Created link.</returns>
    GlobalId CreateTrace<TTrace>(GlobalId fObjId, GlobalId sObjId) where TTrace : AcadTrace;

    /// <summary>
    /// Trace created event.
    /// </summary>
    event EventHandler TraceCreated;
    /// <summary>
    /// Variant of CreateTrace; both return the id of the created trace.
    /// </summary>
    GlobalId CreatePerpTrace<TTrace>(GlobalId firstId, GlobalId secondId) where TTrace : AcadTrace;
    /// <summary>
    /// Links two objects through the given connection point indices and positions, routing through
    /// pathPoints, on the given layer, with the given tooltip.
    /// </summary>
    AcadTrace LinkObjects<TTrace>(IAcadNet net, GlobalId id1, GlobalId id2, Point3d pos1, Point3d pos2, int cpIndex1, int cpIndex2, AcadSystemLayer layer,
        string tooltip, List<Point3d> pathPoints) where TTrace : AcadTrace;

    /// <summary>
    /// Links two objects at the given positions through each object's main connection point, on the
    /// default layer, with no tooltip and no path between the ends.
    /// </summary>
    AcadTrace LinkObjects<TTrace>(IAcadNet net, GlobalId id1, GlobalId id2, Point3d pos1, Point3d pos2) where TTrace : AcadTrace;
}
