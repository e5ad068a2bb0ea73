/*
 * Context menu command BREAK_TRACE_VERTEX, which splits a trace at its vertices. Invoke takes the
 * current selection, checks it with the same TraceVertexCommandsSupportChecker as the add and
 * remove commands, and passes it to BreakTraceVertexCommandAction with the connector splitter.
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
    /// Команда разрыва трассы в точках изгиба (включая крайние)
    /// </summary>
    [CadCommand.CadCommand]
    public sealed class BreakTraceVertexCadCommand : IBreakTraceVertexCadCommand
    {
        /// <summary>
        /// Passed to each new action. It is not used by the command itself.
        /// </summary>
        private readonly IWoConnectorSplitter _woConnectorSplitter;
        private readonly ICadOpenService _openService;


        /// <summary>
        /// Validates both dependencies at construction, so Invoke can use them without checks.
        /// </summary>
        public BreakTraceVertexCadCommand(IWoConnectorSplitter woConnectorSplitter, ICadOpenService openService)
        {
            Argument.IsNull(openService, nameof(openService));
            Argument.IsNull(woConnectorSplitter, nameof(woConnectorSplitter));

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
        public string Name => "BREAK_TRACE_VERTEX";

        /// <summary>
        /// Тип команды
        /// </summary>
        public CadCommandTypeEnum Type => CadCommandTypeEnum.ContextMenuCommand;

        /// <summary>
        /// Реализация команды
        /// </summary>
        public void Invoke()
        {
            // Uses only objects that are already selected, and does not prompt for a selection.
            IReadOnlyList<IAcadObject> selectedObjects = _openService.GetSelectedAcadObjects();
            var supportChecker = new TraceVertexCommandsSupportChecker();

            // If the selection fails the vertex-command check, the command returns without
            // changing anything.
            if (!supportChecker.Support(selectedObjects)) return;

            // A fresh action is built on each Invoke, so no state is kept between runs.
            var action = new BreakTraceVertexCommandAction(_woConnectorSplitter);

            action.Invoke(selectedObjects);
        }
        #endregion
    }
}
