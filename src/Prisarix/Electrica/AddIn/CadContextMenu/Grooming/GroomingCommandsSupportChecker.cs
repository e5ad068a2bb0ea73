/*
 * Decides whether grooming applies to a selection. The selection must be exactly one
 * IScsWireTraceSegment, which then passes either a mount-system test on its vertical struct
 * segments or a test on its canal child.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Extensions;
using Prisarix.ObjectLib.WireCommon.Traces.Trace;
using Prisarix.SCS;
using Prisarix.Utils;

namespace Prisarix.Electrica.AddIn.CadContextMenu.Grooming
{
    public sealed class GroomingCommandsSupportChecker
    {
        public bool Support(ReadOnlyCollection<IAcadObject> objects)
        {
            Guard.ThrowIf.Argument.IsNull(objects);
            if (objects.Count != 1)
            {
                return false;
            }

            var obj = objects.First() as IScsWireTraceSegment;
            if (obj == null)
            {
                return false;
            }

            // For a vertical segment with at least one non-zero-length struct segment, the answer
            // comes only from HasMountSystem. If all such segments have zero length, or the
            // segment is not vertical, the canal check below decides.
            if (obj is ObjectLib.WireCommon.Traces.Wire.CableSegment.IScsVerticalWireTraceSegment)
            {
                var verticalSegments = obj.GetChildrenRecursively<ScsVerticalStructSegment>();
                verticalSegments.RemoveAll(segment => segment.Length.IsZero());
                if (verticalSegments.Count > 0)
                {
                    return verticalSegments.Exists(segment => segment.HasMountSystem);
                }
            }

            var canal = obj.GetChild<IScsCanal>();
            return canal != null && !canal.IsSimpleCanal;
        }
    }
}
