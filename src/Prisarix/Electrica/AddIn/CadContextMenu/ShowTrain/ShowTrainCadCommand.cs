/*
 * Registers SHOW_TRAIN as a CAD command in the CONTEXT_MENU_COMMANDS group. When run, Invoke reads
 * the current selection from the open service and passes it to a ShowTrainCommandSupportAction
 * built from the injected train and highlight services. A fresh action is created on every run.
 */
using JetBrains.Annotations;
using Prisarix.Acad.CadCommand;
using Prisarix.CAE;
using Prisarix.Utils;

namespace Prisarix.Electrica.AddIn.CadContextMenu.ShowTrain
{
    [CadCommand]
    public sealed class ShowTrainCadCommand : IShowTrainCadCommand
    {
        [NotNull]
        private readonly IElBuildTrainService _buildTrainService;
        [NotNull]
        private readonly ICaeObjectHighlightService _highlightService;
        [NotNull]
        private readonly Acad.ObjectService.ICadOpenService _openService;

        /// <summary>
        /// All three services are required, and a null one throws before any field is set.
        /// </summary>
        public ShowTrainCadCommand([NotNull] IElBuildTrainService buildTrainService, [NotNull] ICaeObjectHighlightService highlightService,
            [NotNull] Acad.ObjectService.ICadOpenService openService)
        {
            Guard.ThrowIf.Argument.IsNull(openService);
            Guard.ThrowIf.Argument.IsNull(buildTrainService);
            Guard.ThrowIf.Argument.IsNull(highlightService);
            _buildTrainService = buildTrainService;
            _highlightService = highlightService;
            _openService = openService;
        }

        public string Group
        {
            get { return "CONTEXT_MENU_COMMANDS"; }
        }

        public string Name
        {
            get { return "SHOW_TRAIN"; }
        }

        public CadCommandTypeEnum Type
        {
            get { return CadCommandTypeEnum.CmdModalPickset; }
        }

        #region ICadCommand Members

        public void Invoke()
        {
            var objects = _openService.GetSelectedAcadObjects();
            // A null selection throws here; an empty one reaches the action, which then does
            // nothing.
            Guard.ThrowIf.Variable.IsNull(objects);

            // The action checks for null again, and it returns early on an empty list or when no
            // outgoing cable is found.
            var action = new ShowTrainCommandSupportAction(_buildTrainService, _highlightService);
            action.Invoke(objects);
        }

        #endregion
    }
}
