/*
 * Declares an internal extractor. IsSupport tells whether it handles a given object, and Extract
 * returns that object's threads.
 */
using Prisarix.Acad;
using Prisarix.Piping.Common.Base;
using System.Collections.Generic;

namespace Prisarix.Piping.Common.Pipes
{
    internal interface ITubeThreadsExtractor
    {
        bool IsSupport(IAcadObject acadObject);

        IReadOnlyList<ITbTraceThread> Extract(IAcadObject acadObject);
    }
}
