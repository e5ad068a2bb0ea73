/*
 * Shows a property only when the trace yields more than one thread.
 */
using System.Linq;
using Prisarix.Kit.Reflection;
using Prisarix.Utils;

namespace Prisarix.Piping.Common.Pipes.PropertyVisible
{
    public partial class PropertyVisible
    {
        public sealed class ThreadsCountIsGreaterOne : IFilterPropertyProvider
        {
            private readonly IThreadsProvider _trace;

            public ThreadsCountIsGreaterOne(IThreadsProvider trace)
            {
                Guard.ThrowIf.Argument.IsNull(trace, nameof(trace));
                _trace = trace;
            }

            /// <summary>
            /// Count() enumerates the sequence on every read; zero or one thread hides the
            /// property.
            /// </summary>
            public bool Visible => _trace.Threads.Count() > 1;
        }
    }
}
