/*
 * Declares the pipe router as an extension of the generic trace router. It changes or adds pipes
 * through an ITraceDataSetter and routes between two objects. It also tests whether the traces
 * meeting at a joint need a vertical pipe.
 */
using Prisarix.Acad;
using Prisarix.CAE.Module;
using Prisarix.CAE.Module.TraceRouter;
using Prisarix.ModuleBase;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Piping.Common.Pipes;
using Prisarix.Utils.Point3d;
using Prisarix.WS.DbObjects;
using System.Collections.Generic;

namespace Prisarix.Piping.Common.PipeSettings
{
    public interface IPipeRouterService : ITraceRouterService, ICwComponent
    {
        void ChangeTube(ITraceDataSetter dataSetter);

        void AddPipe(ITraceDataSetter dataSetter, bool takeHeightFromObject);

        bool NeedVerticalPipe(IEnumerable<AcadTrace> traces, Point3d jointPos);

        void TraceRouteTwoObjects(ITraceDataSetter dataSetter);
    }
}
