/*
 * Context menu command REMOVE_TRACE_VERTEX, which removes a bend vertex from a trace. Invoke
 * follows the same pattern as the add and break commands: get the current selection, check it with
 * TraceVertexCommandsSupportChecker, then run RemoveTraceVertexCommandAction with the connector
 * splitter.
 */
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.CadContextMenu.Commands.TraceCommands;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.ObjectService;
using static Prisarix.Common.Guard.ThrowIf;
using System;
using System.Collections.Generic;
using IAcadObject = Prisarix.Acad.IAcadObject;


namespace Prisarix.Acad.CadContextMenu.CadCommands.TraceCommands
{
    /// <summary>
    /// Команда удаления точки изгиба у трассы
    /// </summary>
    [CadCommand.CadCommand]
    public sealed class RemoveTraceVertexCadCommand : IRemoveTraceVertexCadCommand
    {
        /// <summary>
        /// Passed to each new action. It is not used by the command itself.
        /// </summary>
        private readonly IWoConnectorSplitter _woConnectorSplitter;
        private readonly ICadOpenService _openService;


        /// <summary>
        /// Both dependencies are required, and a null one throws at construction.
        /// </summary>
        public RemoveTraceVertexCadCommand(IWoConnectorSplitter woConnectorSplitter, ICadOpenService openService)
        {
            Argument.IsNull(woConnectorSplitter, nameof(woConnectorSplitter));
            Argument.IsNull(openService, nameof(openService));

            _woConnectorSplitter = woConnectorSplitter;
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
        public string Name => "REMOVE_TRACE_VERTEX";

        /// <summary>
        /// Тип команды
        /// </summary>
        public CadCommandTypeEnum Type => CadCommandTypeEnum.ContextMenuCommand;

        /// <summary>
        /// Реализация команды
        /// </summary>
        public void Invoke()
        {
            // Works on the objects already selected and does not prompt for a selection.
            IReadOnlyList<IAcadObject> selectedObjects = _openService.GetSelectedAcadObjects();
            var supportChecker = new TraceVertexCommandsSupportChecker();

            // If the selection is unsupported, the command returns silently.
            if (!supportChecker.Support(selectedObjects)) return;

            // The splitter is handed to a new action for each run.
            var action = new RemoveTraceVertexCommandAction(_woConnectorSplitter);

            action.Invoke(selectedObjects);
        }
        #endregion
    }
}
