/*
 * Declares a water trace that also acts as a slope trace and a thread provider. It can revert its
 * 3D trace and refresh its thread ids.
 */
using Prisarix.Acad;
using static Prisarix.Acad.AcadObjectExtensions;
using Prisarix.Acad.SlopeTraceKit;
using Prisarix.Piping.Common.WaterSystems;
using Prisarix.PipingDB;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using Prisarix.WS;
using Prisarix.WS.DbObjects;


namespace Prisarix.Piping.Common.Pipes
{
    public interface ITbTrace : IAcadTrace, ISlopeTrace, IThreadsProvider
    {
        void Revert3DTrace();
        void UpdateThreadIds();

        TraceThreadsProperties ThreadsProperties { get; }
    }
}
