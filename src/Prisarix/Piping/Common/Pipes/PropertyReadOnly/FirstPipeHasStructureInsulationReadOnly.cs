/*
 * Marks a property read-only when the trace's first thread is a TbTraceThread whose Db reports
 * insulation; otherwise the property stays editable.
 */
using System.Linq;
using Prisarix.Kit.Reflection;
using Prisarix.Utils;

namespace Prisarix.Piping.Common.Pipes.PropertyReadOnly
{
    public partial class PropertyReadOnly
    {
        public sealed class FirstPipeHasStructureInsulationReadOnly : IReadOnlyPropertyProvider
        {
            private readonly IThreadsProvider _trace;

            public FirstPipeHasStructureInsulationReadOnly(IThreadsProvider trace)
            {
                Guard.ThrowIf.Argument.IsNull(trace, nameof(trace));
                _trace = trace;
            }

            /// <summary>
            /// A null thread sequence, an empty one, a first thread of another type or a null Db
            /// all fall through to false.
            /// </summary>
            public bool ReadOnly => (_trace.Threads?.FirstOrDefault() as TbTraceThread)?.Db?.HasInsulation ?? false;
        }
    }
}
