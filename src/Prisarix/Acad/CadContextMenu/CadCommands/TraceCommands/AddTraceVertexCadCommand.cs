/*
 * Context menu command ADD_TRACE_VERTEX, which adds a bend vertex to a trace. Invoke gets the
 * selected objects, checks them with TraceVertexCommandsSupportChecker, and passes them to
 * AddTraceVertexCommandAction together with the connector splitter.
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
    /// Команда добавления точки изгиба к трассе
    /// </summary>
    [CadCommand.CadCommand]
    public sealed class AddTraceVertexCadCommand : IAddTraceVertexCadCommand
    {
        /// <summary>
        /// Passed to each new action. It is not used by the command itself.
        /// </summary>
        private readonly IWoConnectorSplitter _woConnectorSplitter;
        private readonly ICadOpenService _openService;


        /// <summary>
        /// Both dependencies are required, and a null one throws here rather than on Invoke.
        /// </summary>
        public AddTraceVertexCadCommand(IWoConnectorSplitter woConnectorSplitter, ICadOpenService openService)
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
        public string Name => "ADD_TRACE_VERTEX";

        /// <summary>
        /// Тип команды
        /// </summary>
        public CadCommandTypeEnum Type => CadCommandTypeEnum.ContextMenuCommand;

        /// <summary>
        /// Реализация команды
        /// </summary>
        public void Invoke()
        {
            // Calls GetSelectedOrSelectObjects, whereas the break and remove commands call
            // GetSelectedAcadObjects.
            IReadOnlyList<IAcadObject> selectedObjects = _openService.GetSelectedOrSelectObjects();
            var supportChecker = new TraceVertexCommandsSupportChecker();

            // An unsupported selection ends the command silently without changing anything.
            if (!supportChecker.Support(selectedObjects)) return;

            // A new action is created for each call, so nothing carries over between calls.
            var action = new AddTraceVertexCommandAction(_woConnectorSplitter);

            action.Invoke(selectedObjects);
        }
        #endregion
    }
}
