/*
 * Marks a property read-only when the trace has at least two threads and the last one is a
 * TbTraceThread whose Db reports insulation.
 */
using System.Linq;
using Prisarix.Kit.Reflection;
using Prisarix.Utils;

namespace Prisarix.Piping.Common.Pipes.PropertyReadOnly
{
    public partial class PropertyReadOnly
    {
        public sealed class SecondPipeHasStructureInsulationReadOnly : IReadOnlyPropertyProvider
        {
            private readonly IThreadsProvider _trace;

            public SecondPipeHasStructureInsulationReadOnly(IThreadsProvider trace)
            {
                Guard.ThrowIf.Argument.IsNull(trace, nameof(trace));
                _trace = trace;
            }

            public bool ReadOnly
            {
                get
                {
                    var threads = _trace.Threads;
                    // A null sequence or fewer than two threads yields false; Count() walks the
                    // sequence here and Last() walks it again below.
                    if (threads == null || threads.Count() < 2)
                        return false;

                    // This takes the last element rather than index 1, so with three threads the
                    // third one is checked.
                    return (threads.Last() as TbTraceThread)?.Db?.HasInsulation ?? false;
                }
            }
        }
    }
}
