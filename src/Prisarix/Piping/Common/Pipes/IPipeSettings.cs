/*
 * Declares pipe settings that combine routing options, routing along walls and the multithreads
 * flag with a list of per-configuration thread properties.
 */
using Prisarix.CAE.Module;
using Prisarix.CAE.Module.TraceRouter;
using Prisarix.Piping.Common.WaterSystems;
using Prisarix.PipingDB;
using Prisarix.WS.DbObjects;
using System.Collections.Generic;

namespace Prisarix.Piping.Common.Pipes
{
    public interface IPipeSettings : IRouteTraceOptions, IRoutingAlongWallsProvider, BrineRiaMultiThreadsProvider
    {
        List<IConfiguratedTraceThreadsProperties> ThreadsProperties { get; }
    }
}
