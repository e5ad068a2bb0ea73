/*
 * Builds vertical axis view parts for a stand pipe, one per distinct thread id. It walks the
 * threads of every connected trace and keeps those in the stand pipe's system. It then adds the
 * stand pipe's own thread axis unless a connected thread already gave that id. The shared set of
 * added ids keeps every id to one axis.
 */
using System.Collections.Generic;
using Prisarix.Utils.Point3d;
using Prisarix.Piping.Common.Pipes;
using System.Linq;

namespace Prisarix.Acad
{
    internal static class StandPipeAxisGenerator
    {
        public static IEnumerable<IViewPart> GetAxes(ITbStandPipe standPipe)
        {
            var res = new List<IViewPart>();
            var traces = standPipe.GetConnectedTraces();
            var addedAxeThreads = new HashSet<string>();

            // The filter reads addedAxeThreads lazily, so an id added inside the loop rejects
            // later threads with it: two traces each holding thread "A" yield one axis.
            foreach (var thread in traces.SelectMany(trace =>
                         trace.Threads.Where(thread =>
                             thread.SystemId == standPipe.SystemId &&
                             !addedAxeThreads.Contains(GetThreadIdByThread(thread)))))
            {
                var axeId = GetThreadIdByThread(thread);
                res.Add(SectionTraceViewPartCreator.CreateThreadVerticalAxe(axeId, new Point3d(), 0));
                addedAxeThreads.Add(axeId);
            }

            // The own-thread id comes from the stand pipe's system properties rather than from a
            // trace thread, so it may or may not match an axis already added.
            var selfThreadId = GetSelfThreadId(standPipe);
            if (!addedAxeThreads.Contains(selfThreadId))
            {
                res.Add(GetSelfThreadAxes(selfThreadId));
            }
            return res;
        }

        internal static string GetThreadIdByThread(TbTraceThread thread)
        {
            return thread.ThreadId;
        }

        private static SectionTraceViewPart GetSelfThreadAxes(string threadId)
        {
            return SectionTraceViewPartCreator.CreateThreadVerticalAxe(threadId, new Point3d(), 0);
        }

        internal static string GetSelfThreadId(ITbStandPipe standPipe)
        {
            return new ThreadIdHelper().GetThreadId(standPipe.SystemPrp);
        }
    }
}
