/*
 * Copies the data of a selected wire trace segment to traces through
 * IWireTraceSegmentUtils.CopyDataToTraces. Invoke receives the selected objects as an argument,
 * throws on a null list, and does nothing unless the first object is an IScsWireTraceSegment.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Common.Guard;
using Prisarix.Electrica.Module.Grooming1;
using Prisarix.SCS;

namespace Prisarix.Electrica.AddIn.CadContextMenu.CopyGroomingTo {
    /// <summary>
    /// Запуск команда копирования грумина трассы
    /// </summary>
    public sealed class CopyGroomingToCommandAction {
        private readonly IWireTraceSegmentUtils _wireTraceSegmentUtils;

        public CopyGroomingToCommandAction(IWireTraceSegmentUtils wireTraceSegmentUtils) {
            Guard.ThrowIf.Argument.IsNull(wireTraceSegmentUtils, nameof(wireTraceSegmentUtils));

            _wireTraceSegmentUtils = wireTraceSegmentUtils;
        }

        public void Invoke(IReadOnlyList<IAcadObject> objects) {
            Guard.ThrowIf.Argument.IsNull(objects, nameof(objects));

            // An empty list gives null from FirstOrDefault, which fails the pattern and returns;
            // objects after the first are never checked.
            if (objects.FirstOrDefault() is not IScsWireTraceSegment wireTraceSegment) {
                return;
            }

            Module.Grooming1.IWireTraceSegmentUtils service = _wireTraceSegmentUtils;
            service.CopyDataToTraces(wireTraceSegment);
        }
    }
}
