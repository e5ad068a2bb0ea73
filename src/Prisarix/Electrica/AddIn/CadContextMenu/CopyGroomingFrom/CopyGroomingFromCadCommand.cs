/*
 * A pickset context-menu command, COPY_GROOMING_FROM, that copies data from traces onto a selected
 * wire trace segment. Invoke reads the current selection from ICadOpenService and acts only when
 * the first selected object is an IScsWireTraceSegment. It then passes that segment to
 * IWireTraceSegmentUtils.CopyDataFromTraces. Both services are checked for null when the command
 * is constructed.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.ObjectService;
using Prisarix.Common.Guard;
using Prisarix.Electrica.Module.Grooming1;
using Prisarix.SCS;

namespace Prisarix.Electrica.AddIn.CadContextMenu.CopyGroomingFrom {
    /// <summary>
    /// Копирование с трассы
    /// </summary>
    [CadCommand]
    public sealed class CopyGroomingFromCadCommand : ICopyGroomingFromCadCommand {
        private readonly IWireTraceSegmentUtils _wireTraceSegmentUtils;
        private readonly ICadOpenService _openService;

        public CopyGroomingFromCadCommand(IWireTraceSegmentUtils wireTraceSegmentUtils, ICadOpenService openService) {
            Guard.ThrowIf.Argument.IsNull(openService, nameof(openService));
            Guard.ThrowIf.Argument.IsNull(wireTraceSegmentUtils, nameof(wireTraceSegmentUtils));

            _wireTraceSegmentUtils = wireTraceSegmentUtils;
            _openService = openService;
        }

        public string Group => "CONTEXT_MENU_COMMANDS";

        public string Name => "COPY_GROOMING_FROM";

        public CadCommandTypeEnum Type => CadCommandTypeEnum.CmdModalPickset;

        /// <summary>
        /// Запуск команды
        /// </summary>
        public void Invoke() {
            IReadOnlyList<IAcadObject> objects = _openService.GetSelectedAcadObjects();

            // Only the first object is tested. An empty selection gives null from FirstOrDefault
            // and fails the pattern, as does any other type, so the command returns silently; any
            // further selected objects are ignored.
            if (objects.FirstOrDefault() is not IScsWireTraceSegment wireTraceSegment) {
                return;
            }

            IWireTraceSegmentUtils service = _wireTraceSegmentUtils;
            service.CopyDataFromTraces(wireTraceSegment);
        }
    }
}
