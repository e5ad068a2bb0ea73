/*
 * Declares a public lookup that returns a read-only list of trace threads for a CAD object.
 */
using Prisarix.Acad;
using System.Collections.Generic;


namespace Prisarix.Piping.Common.Pipes
{
    public interface ITubeThreadsProvider
    {
        IReadOnlyList<ITbTraceThread> GetTraceThreads(IAcadObject acadObject);

    }
}
