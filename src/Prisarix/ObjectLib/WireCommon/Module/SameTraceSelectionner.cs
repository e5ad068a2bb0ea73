/*
 * Returns the first of the given traces whose canal has the same database record name as the canal
 * of the given vertical trace segment, and null when none matches.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.Module;
using Prisarix.SCS;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.WireCommon.Module
{
    /// <inheritdoc />
    [Component]
    public sealed class SameTraceSelectionner : ISameTraceSelectionner
    {
        /// <inheritdoc />
        public IAcadTrace GetSameTrace(IEnumerable<IAcadTrace> traces, IAcadObject verticalTrace)
        {
            Guard.ThrowIf.Argument.IsNull(traces, nameof(traces));
            Guard.ThrowIf.Argument.IsNull(verticalTrace, nameof(verticalTrace));
            foreach (var trace in traces)
            {
                var pipeTrace = (trace as IScsTrace)?.Canal;
                var segmentBase = (verticalTrace as IScsWireTraceSegment)?.Canal;
                string dbName1 = pipeTrace?.DbRef?.DbName;
                string dbName2 = segmentBase?.DbRef?.DbName;
                // Traces that are not IScsTrace, a vertical object that is not
                // IScsWireTraceSegment, and missing or empty names never count as a match, so two
                // unnamed canals are not paired.
                if (string.IsNullOrEmpty(dbName1) || string.IsNullOrEmpty(dbName2)
                                                  || dbName1 != dbName2) continue;
                return trace;
            }
            return null;
        }
    }
}
