/*
 * Declares a check on whether a cable may be installed on an object, and checks on whether a trace
 * object or a vertical segment is routed or banned for a group.
 */
namespace Prisarix.ObjectLib.WireCommon.CaeFider.GroupRouter;

using Prisarix.Acad;
using Prisarix.ObjectLib.WireCommon.CaeFider.Model;
using Prisarix.ObjectLib.WireCommon.Traces.Trace;

public interface ICableLayingService
{
    bool IsAllowInstallCable(IAcadObject acadObject);
}

public interface IObjectGroupChecker
{
    bool IsRouted(IAcadObject traceObject, ICaeFider group);

    bool IsBanned(IAcadObject traceObject, ICaeFider group);

    bool IsSegmentBanned(ScsVerticalStructSegment segment, ICaeFider group);
}
