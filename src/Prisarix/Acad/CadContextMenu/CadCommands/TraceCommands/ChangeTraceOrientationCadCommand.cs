/*
 * Context menu command CHANGE_TRACE_ORIENTATION, which flips the orientation of a trace. Invoke
 * gates the current selection through ChangeTraceOrientationCommandSupportChecker and then runs
 * ChangeTraceOrientationCommandAction on it. Unlike the vertex commands, it needs no connector
 * splitter.
 */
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
    /// Команда изменения ориентации трассы/барреты на противоположную ("левая-правая", "выход-вход", и т.п.)
    /// </summary>
    [CadCommand.CadCommand]
    public sealed class ChangeTraceOrientationCadCommand : IChangeTraceOrientationCadCommand
    {
        /// <summary>
        /// The only dependency, used to read the current selection.
        /// </summary>
        private readonly ICadOpenService _openService;


        /// <summary>
        /// A null service throws here, so Invoke can rely on it.
        /// </summary>
        public ChangeTraceOrientationCadCommand(ICadOpenService openService)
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
        public string Name => "CHANGE_TRACE_ORIENTATION";

        /// <summary>
        /// Тип команды
        /// </summary>
        public CadCommandTypeEnum Type => CadCommandTypeEnum.ContextMenuCommand;

        /// <summary>
        /// Реализация команды
        /// </summary>
        public void Invoke()
        {
            // Reads the objects that are already selected and does not prompt for a selection.
            IReadOnlyList<IAcadObject> selectedObjects = _openService.GetSelectedAcadObjects();
            var supportChecker = new ChangeTraceOrientationCommandSupportChecker();

            // An unsupported selection ends the command with no change and no message.
            if (!supportChecker.Support(selectedObjects)) return;

            // A new action is created for each call.
            var action = new ChangeTraceOrientationCommandAction();

            action.Invoke(selectedObjects);
        }
        #endregion
    }
}
