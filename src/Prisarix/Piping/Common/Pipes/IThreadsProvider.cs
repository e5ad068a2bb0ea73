/*
 * Declares an enumerable source of trace threads, which ITbTrace inherits.
 */
using System.Collections.Generic;

namespace Prisarix.Piping.Common.Pipes
{
    public interface IThreadsProvider
    {
        IEnumerable<ITbTraceThread> Threads { get; }
    }
}
