/*
 * Runs the copy-grooming-to context-menu command. Invoke takes the current selection from the open
 * service and passes it to a new CopyGroomingToCommandAction. That action checks that the first
 * object is a wire trace segment and copies its data through the wire trace segment utilities.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.ObjectService;
using Prisarix.Common.Guard;
using Prisarix.Electrica.Module.Grooming1;
using Prisarix.SCS;

namespace Prisarix.Electrica.AddIn.CadContextMenu.CopyGroomingTo {
    /// <summary>
    /// Копирование грумингна трассы
    /// </summary>
    [CadCommand]
    public sealed class CopyGroomingToCadCommand : ICopyGroomingToCadCommand {
        private readonly IWireTraceSegmentUtils _wireTraceSegmentUtils;
        private readonly ICadOpenService _openService;

        public CopyGroomingToCadCommand(IWireTraceSegmentUtils wireTraceSegmentUtils, ICadOpenService openService) {
            // Either null service fails construction at once rather than when the menu item is
            // used.
            Guard.ThrowIf.Argument.IsNull(openService, nameof(openService));
            Guard.ThrowIf.Argument.IsNull(wireTraceSegmentUtils, nameof(wireTraceSegmentUtils));

            _wireTraceSegmentUtils = wireTraceSegmentUtils;
            _openService = openService;
        }

        /// <summary>
        /// Name pairs with COPY_GROOMING_FROM; both share this context-menu Group.
        /// </summary>
        public string Group => "CONTEXT_MENU_COMMANDS";

        public string Name => "COPY_GROOMING_TO";

        public CadCommandTypeEnum Type => CadCommandTypeEnum.CmdModalPickset;

        /// <summary>
        /// Запуск команды
        /// </summary>
        public void Invoke() {
            // A null selection throws here. An empty selection reaches the action, which then does
            // nothing.
            var objects = _openService.GetSelectedAcadObjects();
            Guard.ThrowIf.Variable.IsNull(objects, nameof(objects));
            // A new action is built on each run, so the command keeps no per-run state.
            var action = new CopyGroomingToCommandAction(_wireTraceSegmentUtils);
            action.Invoke(objects);
        }
    }
}
