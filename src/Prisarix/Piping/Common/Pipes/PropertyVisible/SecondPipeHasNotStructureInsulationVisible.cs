/*
 * Shows a property when the trace has at least two threads and the last one has no insulation on
 * its Db.
 */
using System.Linq;
using Prisarix.Kit.Reflection;
using Prisarix.Utils;

namespace Prisarix.Piping.Common.Pipes.PropertyVisible
{
    public partial class PropertyVisible
    {
        public sealed class SecondPipeHasNotStructureInsulationVisible : IFilterPropertyProvider
        {
            private readonly IThreadsProvider _trace;

            public SecondPipeHasNotStructureInsulationVisible(IThreadsProvider trace)
            {
                Guard.ThrowIf.Argument.IsNull(trace, nameof(trace));
                _trace = trace;
            }

            public bool Visible
            {
                get
                {
                    var threads = _trace.Threads;
                    // Too few threads hide the property here: a null sequence or a single thread
                    // gives false, not the negated default.
                    if (threads == null || threads.Count() < 2)
                        return false;

                    // A last thread of another type, or one with a null Db, counts as uninsulated
                    // and shows the property.
                    return !((threads.Last() as TbTraceThread)?.Db?.HasInsulation ?? false);
                }
            }
        }
    }
}
