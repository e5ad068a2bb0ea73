/*
 * Finds the canal that holds group bans for a drawing object and checks whether a trace segment's
 * canal bans a given group. Vertical structure segments are treated specially: their own canal is
 * tried first, then the canal of their real trace.
 */
using Prisarix.Acad;
using Prisarix.Acad.NetBuilder;
using Prisarix.ObjectLib.WireCommon.Traces.Trace;
using Prisarix.SCS;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.WireCommon.CaeFider.GroupRouter
{
    internal static class GroupBanResolver
    {
        public static ScsCanal GetCanalForBan(IAcadObject target)
        {
            Guard.ThrowIf.Argument.IsNull(target, nameof(target));

            if (!(target is ScsVerticalStructSegment segment))
            {
                return TraceCanalResolver.GetObjectCanal(target);
            }
            return segment.GetSelfCanalOrCopyFromParent();
        }

        public static bool IsBanned(ITraceSegment traceSegment, GlobalId groupId)
        {
            Guard.ThrowIf.Argument.IsNull(traceSegment, nameof(traceSegment));

            if (!(traceSegment is IVerticalStructSegment))
            {
                return HasBan(traceSegment.Canal as ScsCanal, groupId);
            }
            // For vertical segments, a ban on the child canal is enough; otherwise the real
            // trace's canal decides, and a missing real trace means no ban.
            if (HasBan(traceSegment.GetChild<ScsCanal>(), groupId))
            {
                return true;
            }

            var realTrace = traceSegment.RealTrace;
            return realTrace != null && HasBan(TraceCanalResolver.GetObjectCanal(realTrace), groupId);
        }

        private static bool HasBan(ScsCanal canal, GlobalId groupId)
        {
            // A null canal, including a non-ScsCanal cast to null, counts as no ban.
            return canal?.FindGroupBan(groupId) != null;
        }
    }
}
