/*
 * Runs the break train context-menu command. Invoke reads the current selection through the open
 * service and passes it to a new BreakTrainCommandAction built from the train build and highlight
 * services. Building the action on each run means no state carries over between invocations.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.ObjectService;
using Prisarix.CAE;
using Prisarix.Common.Guard;

namespace Prisarix.Electrica.AddIn.CadContextMenu.BreakTrain {
    /// <summary>
    /// Команда разбить линию
    /// </summary>
    [CadCommand]
    public sealed class BreakTrainCadCommand : IBreakTrainCadCommand {
        private readonly ICadOpenService _openService;
        private readonly IElBuildTrainService _buildTrainService;
        private readonly ICaeObjectHighlightService _highlightService; 

        public BreakTrainCadCommand(ICadOpenService openService, IElBuildTrainService buildTrainService, ICaeObjectHighlightService highlightService) {
            // These guards make construction fail at once on any null service instead of later,
            // inside Invoke. They check in a different order than the parameters, and only the
            // first null found is reported.
            Guard.ThrowIf.Argument.IsNull(buildTrainService, nameof(buildTrainService));
            Guard.ThrowIf.Argument.IsNull(highlightService, nameof(highlightService));
            Guard.ThrowIf.Argument.IsNull(openService, nameof(openService));

            _openService = openService;
            _buildTrainService = buildTrainService;
            _highlightService = highlightService;
        }

        /// <summary>
        /// This Group is shared with the other context-menu commands. The menu builder reaches this
        /// command through its interface, not by name.
        /// </summary>
        public string Group => "CONTEXT_MENU_COMMANDS";

        public string Name => "BREAK_TRAIN";

        public CadCommandTypeEnum Type => CadCommandTypeEnum.CmdModalPickset;

        /// <summary>
        /// Запуск команды
        /// </summary>
        public void Invoke() {
            // A null selection throws here. An empty one is handled by the action.
            IReadOnlyList<IAcadObject> objects = _openService.GetSelectedAcadObjects();
            Guard.ThrowIf.Variable.IsNull(objects, nameof(objects));
            // The action checks its argument again and returns early when the selection is empty.
            BreakTrainCommandAction action = new BreakTrainCommandAction(_buildTrainService, _highlightService);
            action.Invoke(objects);
        }
    }
}
