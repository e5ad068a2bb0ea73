/*
 * Shows a property when the trace's first thread has no insulation on its Db, the inverse of the
 * first-pipe read-only check.
 */
using System.Linq;
using Prisarix.Kit.Reflection;
using Prisarix.Utils;

namespace Prisarix.Piping.Common.Pipes.PropertyVisible
{
    public partial class PropertyVisible
    {
        public sealed class FirstPipeHasNotStructureInsulationVisible : IFilterPropertyProvider
        {
            private readonly IThreadsProvider _trace;

            public FirstPipeHasNotStructureInsulationVisible(IThreadsProvider trace)
            {
                Guard.ThrowIf.Argument.IsNull(trace, nameof(trace));
                _trace = trace;
            }

            /// <summary>
            /// A null or empty sequence, a first thread of another type or a null Db makes the
            /// inner value false, so the property is shown.
            /// </summary>
            public bool Visible => !((_trace.Threads?.FirstOrDefault() as TbTraceThread)?.Db?.HasInsulation ?? false);
        }
    }
}
