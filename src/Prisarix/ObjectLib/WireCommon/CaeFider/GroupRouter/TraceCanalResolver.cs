/*
 * Finds the canals that carry group routes and bans for a trace object. GetObjectCanal returns the
 * object's own canal, or null when the object is not an ITraceObject or has no canal.
 * GetObjectAndSegmentCanals yields that canal followed by the canals of every nested vertical
 * structure segment, but only for vertical wire trace segments.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Common.Guard;
using Prisarix.ObjectLib.WireCommon.Traces.Trace;
using Prisarix.ObjectLib.WireCommon.Traces.Wire.CableSegment;
using Prisarix.SCS;

namespace Prisarix.ObjectLib.WireCommon.CaeFider.GroupRouter;

internal static class TraceCanalResolver
{
    #region Public methods
    public static ScsCanal? GetObjectCanal(IAcadObject traceObject)
    {
        Guard.ThrowIf.Argument.IsNull(traceObject);
        if (traceObject is not ITraceObject) return null;
        return traceObject.GetChild<ScsCanal>();
    }

    /// <summary>
    /// Kept separate from the iterator so that a null argument throws at the call rather than on
    /// first enumeration. The canals themselves are still read lazily.
    /// </summary>
    public static IEnumerable<ScsCanal> GetObjectAndSegmentCanals(IAcadObject traceObject)
    {
        Guard.ThrowIf.Argument.IsNull(traceObject);
        return EnumerateObjectAndSegmentCanals(traceObject);
    }

    #endregion

    #region Private methods
    private static IEnumerable<ScsCanal> EnumerateObjectAndSegmentCanals(IAcadObject traceObject)
    {
        ScsCanal? objectCanal = GetObjectCanal(traceObject);
        if (objectCanal != null)
        {
            yield return objectCanal;
        }
        if (traceObject is not IScsVerticalWireTraceSegment) yield break;
        var children = from c in traceObject.GetChildrenRecursively<ScsVerticalStructSegment>() 
                       where c.GetChild<ScsCanal>() is not null
                       select c;
        foreach (ScsVerticalStructSegment child in children)
        {
            var canal = child.GetChild<ScsCanal>();
            if (canal is not null)
                yield return canal;
        }
    }
    #endregion
}
