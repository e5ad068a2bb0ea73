using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.CadContextMenu.Commands.TraceCommands;
using Prisarix.Acad.ObjectService;
using static Prisarix.Common.Guard.ThrowIf;
using System;
using System.Collections.Generic;
using IAcadObject = Prisarix.Acad.IAcadObject;


namespace Prisarix.Acad.CadContextMenu.CadCommands.TraceCommands
{
    /// <summary>
    /// Команда изменения положения верха/низа трассы на противоположное
    /// (единственное, что вообще можно сделать с положением)
    /// </summary>
    [CadCommand.CadCommand]
    public sealed class ChangeTraceLineTypeDirectionCadCommand : IChangeTraceLineTypeDirectionCadCommand
    {
        /// <summary>
        /// Only the selection service is needed; flipping the top and bottom side of the line type
        /// takes no splitter.
        /// </summary>
        private readonly ICadOpenService _openService;


        public ChangeTraceLineTypeDirectionCadCommand(ICadOpenService openService)
        {
            Argument.IsNull(openService, nameof(openService));

            _openService = openService;
        }


        #region Методы ICadCommand

        /// <summary>
        /// Группа, к которой относится команда
        /// </summary>
        public string Group => "CONTEXT_MENU_COMMANDS";

        /// <summary>
        /// Наименование команды
        /// </summary>
        public string Name => "REVERT_TRACE_LINE_TYPE";

        /// <summary>
        /// Тип команды
        /// </summary>
        public CadCommandTypeEnum Type => CadCommandTypeEnum.ContextMenuCommand;

        /// <summary>
        /// Реализация команды
        /// </summary>
        public void Invoke()
        {
            // Only the current selection is used; nothing prompts for objects here.
            IReadOnlyList<IAcadObject> selectedObjects = _openService.GetSelectedAcadObjects();
            // Has its own checker, separate from the vertex commands, so it may accept a different
            // set of objects.
            var supportChecker = new ChangeTraceLineTypeDirectionCadSupportChecker();

            // An unsupported selection exits silently.
            if (!supportChecker.Support(selectedObjects)) return;

            var action = new ChangeTraceLineTypeDirectionAction();

            action.Invoke(selectedObjects);
        }
        #endregion
    }
}
